/*
 * View for the camera rig; its hooks and Unity's Start and Update are empty. MenuView reaches into
 * its GvrEventSystem child to switch pointer input modules.
 */
using SimpleFrame;
using UnityEngine;

public class PvrCameraView : BaseView
{
    public override ViewName GetViewName()
    {
        return ViewName.PvrCameraView;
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
    #region 生命周期
    private void Start()
    {

    }
    #endregion


    #region Update
    private void Update()
    {
         

    }
    #endregion

}
