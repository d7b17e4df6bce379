/*
 * Holds the back button, which quits the application; its lifecycle hooks are empty, and MenuView
 * opens and destroys this view.
 */
using SimpleFrame;
using UnityEngine;

public class OutView : BaseView
{
    public override ViewName GetViewName()
    {
        return ViewName.OutView;
    }
    protected override void OnAwake()
    {
        
    }
    protected override void OnClose()
    {
       
    }

    protected override void OnOpen()
    {
       
    }
    protected override void OnStart()
    {
        
    }

    public void OnBackButton()
    {
        UnityEngine.Application.Quit();
    }
}
