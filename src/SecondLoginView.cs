/*
 * Registers as ViewName.SecondLoginView; every lifecycle hook is empty, so it has no behavior of
 * its own.
 */
using SimpleFrame; 

public class SecondLoginView : BaseView
{
    public override ViewName GetViewName()
    {
        return ViewName.SecondLoginView;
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
