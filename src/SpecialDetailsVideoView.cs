/*
 * Detail view for video items, built like the live one. On close, it removes all click listeners
 * from the first Button under its "right" and "left" children and clears URLTools.VideoItems. On
 * start, OpenboxCollider waits two 0.3 second steps, about 0.6 seconds, and then ends.
 */
using SimpleFrame;
using System.Collections;
using UnityEngine;

public class SpecialDetailsVideoView : BaseView
{

    public override ViewName GetViewName()
    {
        return ViewName.SpecialDetailsVideoView;
    }
    protected override void OnAwake()
    {

    }
    protected override void OnClose()
    {
        SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(ViewName.SpecialDetailsVideoView).transform.Find("right").GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(ViewName.SpecialDetailsVideoView).transform.Find("left").GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        MonoSingleton<URLTools>.Instance.VideoItems.Clear();
    }

    public IEnumerator OpenboxCollider()
    {
        yield return new WaitForSeconds(0.3f);
        yield return new WaitForSeconds(0.3f);
    }

    protected override void OnOpen()
    {

    }

    protected override void OnStart()
    {
        StartCoroutine(OpenboxCollider());
    }
}
