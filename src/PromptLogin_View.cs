/*
 * Short-lived login prompt that removes itself by destroying its own view two seconds after
 * opening.
 */
using SimpleFrame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PromptLogin_View : BaseView
{

    public override ViewName GetViewName()
    {
        return ViewName.PromptLogin_View;
    }


    protected override void OnAwake()
    {

    }
    protected override void OnClose()
    {

    }

    /// <summary>
    /// The timer starts on open, not on start, so each opening gets its own two-second timer.
    /// </summary>
    protected override void OnOpen()
    {
        StartCoroutine(OffUI());
    }
    protected override void OnStart()
    {
    }

    public IEnumerator OffUI()
    {
        yield return new WaitForSeconds(2f);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.PromptLogin_View);
    }
}
