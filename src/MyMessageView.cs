/*
 * Registers under ViewName.MyMessageView; all four lifecycle hooks are empty, so opening it adds
 * no behavior of its own.
 */
using SimpleFrame;


public class MyMessageView : BaseView
{
    public override ViewName GetViewName()
    {
        return ViewName.MyMessageView;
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
