using SimpleFrame;
using UnityEngine;

/// <summary>
/// Opens the first views: the camera rig, which MenuView.OnOpen reads, then the menu's set.
/// </summary>
public class AppStart
{
    [RuntimeInitializeOnLoadMethod]
    private static void OnLoad()
    {
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.PvrCameraView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.NoticeView);
    }
}
