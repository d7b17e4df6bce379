/*
 * Search view whose lifecycle hooks are all empty; MenuView destroys the menu set when opening it
 * and restores the set on close.
 */
using SimpleFrame;
using UnityEngine; 
using UnityEngine.UI;


public class SearchView : BaseView
{

    public override ViewName GetViewName()
    {
        return ViewName.SearchView;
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
}
