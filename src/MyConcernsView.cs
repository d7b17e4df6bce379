/*
 * Shows the followed-items list. On start, a coroutine has URLTools set the list's root and fetch
 * its pager. On close, it removes all click listeners from the first Button under the "right" and
 * "left" children and clears URLTools.AreaItems.
 */
using SimpleFrame;
using System.Collections;
using UnityEngine;



public class MyConcernsView : BaseView
{
    public override ViewName GetViewName()
    {
        return ViewName.MyConcernsView;
    }


    protected override void OnAwake()
    {

    }
    protected override void OnClose()
    {
        SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(ViewName.MyConcernsView).transform.Find("right").GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(ViewName.MyConcernsView).transform.Find("left").GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        MonoSingleton<URLTools>.Instance.AreaItems.Clear();
    }

    protected override void OnOpen()
    {

    }
    protected override void OnStart()
    {
        StartCoroutine(ViewPassAttribute());
    }

    //页面跳转按钮点击事件
    public IEnumerator ViewPassAttribute()
    {
        // The URLTools calls run after this yield, on a later resume of the coroutine.
        yield return new WaitForSeconds(0f);

        MonoSingleton<URLTools>.Instance.MyFollowedPageDataListtransform();
        MonoSingleton<URLTools>.Instance.MyFollowedPageDataListtransformPager();
    }


}
