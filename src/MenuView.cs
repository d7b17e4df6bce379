/*
 * The menu screen: on start it opens OutView, asks URLTools for personal and area data, and
 * switches to the Video, Live or Special panel named by VideoDataStorage.the_scene. A panel switch
 * runs two coroutines together: LodingView chooses which panel view is open and which tab button
 * is selected, and ViewPassAttribute has URLTools set that panel's item root and fetch its pager.
 * The Open methods for concerns, help, history, login and search destroy the menu and its
 * companion views and open the target, or LoginView when not logged in. The matching Off methods
 * destroy the target and reopen the menu with the Live panel, AreaView and NoticeView. A press
 * counter toggles the LoginSuccessfulView badge, and a five-second coroutine closes it and resets
 * the count.
 */
using BestHTTP;
using LitJson;
using SimpleFrame;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuView : BaseView
{
    public override ViewName GetViewName()
    {
        return ViewName.MenuView;
    }


    /// <summary>
    /// Sets URLTools.isarea and empties its AreaItems and VideoItems lists, so both start empty
    /// before the pager requests that OnStart makes.
    /// </summary>
    protected override void OnAwake()
    {
        Debug.Log("OnAwake");
        MonoSingleton<URLTools>.Instance.isarea = true;
        MonoSingleton<URLTools>.Instance.AreaItems.Clear();
        MonoSingleton<URLTools>.Instance.VideoItems.Clear();
    }
    /// <summary>
    /// Closing the menu also destroys the OutView that OnStart opened.
    /// </summary>
    protected override void OnClose()
    {
        Debug.Log("OnClose");
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.OutView);
    }
    /// <summary>
    /// Logs whether the pointer input module on PvrCameraView's GvrEventSystem child is enabled;
    /// the lookup needs that view to exist with a child of that name.
    /// </summary>
    protected override void OnOpen()
    {
        Debug.Log("OnOpen");
        Debug.Log(SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(ViewName.PvrCameraView).transform.Find("GvrEventSystem").GetComponent<GvrPointerInputModule>().enabled);
    }

    

    /// <summary>
    /// The area item root is set before the area pager is requested, and OutView is opened before
    /// any panel is chosen.
    /// </summary>
    protected override void OnStart()
    {
        Debug.Log("OnStart");
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.OutView);
        MonoSingleton<URLTools>.Instance.GetPersonalPager();
        MonoSingleton<URLTools>.Instance.AreaItemsRoottransform();
        MonoSingleton<URLTools>.Instance.GetAreaPager();
        MonoSingleton<URLTools>.Instance.isarea = true;
        // the_scene picks the starting panel: 1 is Video, 2 is Live, 3 is Special, and any other
        // value opens no panel here; MyRecordOff sets it to 1 before reopening the menu.
        if (MonoSingleton<VideoDataStorage>.Instance.the_scene == 1)
        {
            OnButtonClick(1);
        }
        if (MonoSingleton<VideoDataStorage>.Instance.the_scene == 2)
        {
            OnButtonClick(2);
        }
        if (MonoSingleton<VideoDataStorage>.Instance.the_scene == 3)
        {
            OnButtonClick(3);
        }
        // One second after start, GPIMOpen hands pointer input to the Gvr module.
        StartCoroutine(GPIMOpen());
    }

    /// <summary>
    /// Waits one second; only if GvrPointerInputModule on PvrCameraView's GvrEventSystem is
    /// disabled does it enable it and disable CurvedUIInputModule on the same object, and if the
    /// Gvr module is already on, the CurvedUI module is left as it is.
    /// </summary>
    public IEnumerator GPIMOpen()
    {
        yield return new WaitForSeconds(1f);

        if (!SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(ViewName.PvrCameraView).transform.Find("GvrEventSystem").GetComponent<GvrPointerInputModule>().enabled)
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(ViewName.PvrCameraView).transform.Find("GvrEventSystem").GetComponent<GvrPointerInputModule>().enabled = true;
            SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(ViewName.PvrCameraView).transform.Find("GvrEventSystem").GetComponent<CurvedUIInputModule>().enabled = false;
        }
    }

    /// <summary>
    /// Opens the history view, or the login view when not logged in, through MyRecordOpen after a
    /// 0.1 second delay.
    /// </summary>
    public IEnumerator OnButtonSpecial()
    {
        yield return new WaitForSeconds(0.1f);
        MyRecordOpen();
    }

    //页面跳转按钮点击事件
    public IEnumerator ViewPassAttribute(int i)
    {
        // The code after this yield runs on a later resume, not inside the StartCoroutine call.
        // Each case points URLTools at the panel's item root before requesting that panel's pager:
        // 1 is video, 2 is live, 3 is special.
        yield return new WaitForSeconds(0f);
        switch (i)
        {
            case 1:
                MonoSingleton<URLTools>.Instance.VideoItemsRoottransform();
                MonoSingleton<URLTools>.Instance.GetVideoPager();
                break;
            case 2:
                MonoSingleton<URLTools>.Instance.LiveItemsRoottransform();
                MonoSingleton<URLTools>.Instance.GetLivePager();
                break;
            case 3:
                MonoSingleton<URLTools>.Instance.SpecialItemsRoottransform();
                MonoSingleton<URLTools>.Instance.GetSpecialPager();
                break;
            // Ids 4 and 5 load the special pager like 3, but LodingView has no case for them, so
            // no panel view is opened or closed for them.
            case 4:
                MonoSingleton<URLTools>.Instance.SpecialItemsRoottransform();
                MonoSingleton<URLTools>.Instance.GetSpecialPager();
                break;
            case 5:
                MonoSingleton<URLTools>.Instance.SpecialItemsRoottransform();
                MonoSingleton<URLTools>.Instance.GetSpecialPager();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Set in the Inspector.
    /// </summary>
    public Button[] Toolsbutton;
    public GameObject[] Toolspanels;
    public GameObject[] Toolspanels_true;

    /// <summary>
    /// Hides the Toolspanels entry at index ToolsPanels_int, which starts at 0; the array needs at
    /// least ToolsPanels_int + 1 elements.
    /// </summary>
    public void OnOffButtonClick()
    {
        Toolspanels[ToolsPanels_int].SetActive(false);
    }

    //policies between three pages
    //三个页面交互逻辑
    public void OnButtonClick(int moduleType)
    {
        // Clicking the panel already shown does nothing, because Panels_int holds the id last
        // passed to LodingView. It starts at 0, so the first click on 1, 2 or 3 always switches.
        if (moduleType != Panels_int)
        {
            StartCoroutine(LodingView(moduleType));
            StartCoroutine(ViewPassAttribute(moduleType));
        }
    }
    /// <summary>
    /// Tab buttons in module order: buttons[moduleType - 1] is selected for modules 1 to 3.
    /// </summary>
    public UnityEngine.UI.Button[] buttons;
    /// <summary>
    /// Loading overlay, shown for one second on each panel switch.
    /// </summary>
    public GameObject Loding_object;
    private int Panels_int;
    private int ToolsPanels_int;

    public enum ModuleType
    {
        VRLive,
        VRVideo,
        VRSpecial
    }

    /// <summary>
    /// Works like OnButtonClick without the Panels_int check, so it reloads even the panel already
    /// shown.
    /// </summary>
    public void OnOutLoginButton(int moduleType)
    {
        StartCoroutine(LodingView(moduleType));
        StartCoroutine(ViewPassAttribute(moduleType));
    }

    public IEnumerator LodingView(int moduleType)
    {
        // Recorded first, so OnButtonClick's duplicate check sees the new panel while this
        // coroutine is still waiting.
        Panels_int = moduleType;
        Loding_object.SetActive(true);
        // Example: moduleType 2 selects buttons[1] and calls CancelInvoke on buttons[0] and
        // buttons[2]; for moduleType 4 or 5 no button is selected.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (moduleType - 1 == i)
            {
                buttons[i].Select();
            }
            else
            {
                buttons[i].CancelInvoke();
            }
        }

        // For ids 1 to 3, one panel view stays open and the other two are closed, not destroyed.
        switch (moduleType)
        {
            case 1:
                SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.Video_PanelView);
                SimpleFrame.MonoSingleton<ViewManager>.Instance.CloseView(ViewName.Live_PanelView);
                SimpleFrame.MonoSingleton<ViewManager>.Instance.CloseView(ViewName.Special_PanelView);
                break;
            case 2:
                SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.Live_PanelView);
                SimpleFrame.MonoSingleton<ViewManager>.Instance.CloseView(ViewName.Video_PanelView);
                SimpleFrame.MonoSingleton<ViewManager>.Instance.CloseView(ViewName.Special_PanelView);
                break;
            case 3:
                SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.Special_PanelView);
                SimpleFrame.MonoSingleton<ViewManager>.Instance.CloseView(ViewName.Video_PanelView);
                SimpleFrame.MonoSingleton<ViewManager>.Instance.CloseView(ViewName.Live_PanelView);
                break;
            default:

                break;
        }

        // The overlay is hidden after a fixed second, whether or not the URLTools requests have
        // finished.
        yield return new WaitForSeconds(1f);
        Loding_object.SetActive(false);
    }
    /// <summary>
    /// 我的关注
    /// </summary>
    public void MyConcernsOpen()
    {

        // Opens the followed-list view when logged in, otherwise the login view; in both cases the
        // menu set, this view included, is then destroyed.
        if (MonoSingleton<VideoDataStorage>.Instance.isLoginbool == true)
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.MyConcernsView);
        }
        else
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.LoginView);
        }
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Special_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Video_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.NoticeView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.LoginSuccessfulView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.OutView);
    }

    /// <summary>
    /// Destroys the followed list and HelpView, then reopens the menu set with the Live panel,
    /// whichever panel was shown before.
    /// </summary>
    public void MyConcernsOff()
    {
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.MyConcernsView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.HelpView);

        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.NoticeView);
    }

    /// <summary>
    /// 帮助
    /// </summary>
    public void HelpUIOpen()
    {
        // Same teardown as the other Open methods, but with no login check.
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.HelpView);

        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Special_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Video_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.NoticeView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.LoginSuccessfulView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.OutView);
    }
    public void HelpUIOff()
    {
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.HelpView);

        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.NoticeView);
    }
    /// <summary>
    /// 历史记录打开
    /// </summary>
    public void MyRecordOpen()
    {
        // Works like MyConcernsOpen, but opens the history view.
        if (MonoSingleton<VideoDataStorage>.Instance.isLoginbool == true)
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.HistoricalRecordsView);
        }
        else
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.LoginView);
        }

        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Special_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Video_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.NoticeView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.LoginSuccessfulView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.OutView);
    }
    /// <summary>
    /// 历史记录关闭
    /// </summary>
    public void MyRecordOff()
    {
        // OnStart reads the_scene to pick a panel, and 1 selects Video, while Live_PanelView is
        // also opened below.
        MonoSingleton<VideoDataStorage>.Instance.the_scene = 1;

        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.HistoricalRecordsView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.HistoricalLiveView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.HistoricalVideoView);

        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.NoticeView);
    }

    /// <summary>
    /// 登入
    /// </summary>
    public void OnLodinOpne()
    {
        // When logged in, this toggles the LoginSuccessfulView badge; otherwise it tears down the
        // menu set and opens LoginView. Unlike the other Open methods, it leaves
        // LoginSuccessfulView in place.
        if (MonoSingleton<VideoDataStorage>.Instance.isLoginbool == true)
        {
            OnbuttonuserLogo();
        }
        else
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.MenuView);
            SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Special_PanelView);
            SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Video_PanelView);
            SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Live_PanelView);
            SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.AreaView);
            SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.NoticeView);
            SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.OutView);
            SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.LoginView);
        }






    }

    /// <summary>
    /// Unlike the other Off methods, this one also reopens OutView.
    /// </summary>
    public void OnLodinOff()
    {
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.LoginView);

        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.NoticeView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.OutView);
    }



    public void OnSearchOpen()
    {
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.SearchView);

        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Special_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Video_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.NoticeView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.LoginSuccessfulView);
    }

    public void OnSearchOff()
    {
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.SearchView);

        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.MenuView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.Live_PanelView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.AreaView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.NoticeView);
    }

    /// <summary>
    /// Asks URLTools to log out, then destroys the logged-in badge.
    /// </summary>
    public void OffLoginUI()
    {
        MonoSingleton<URLTools>.Instance.OutLoginButton();
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.LoginSuccessfulView);
    }


    /// <summary>
    /// Quits only while WifiInterruptView is open; otherwise nothing happens.
    /// </summary>
    public void OffApp()
    {
        if (SimpleFrame.MonoSingleton<ViewManager>.Instance.IsOpen(ViewName.WifiInterruptView))
        {
            Application.Quit();
        }
    }


    /// <summary>
    /// Counts badge presses: odd counts show LoginSuccessfulView, even counts hide it, and
    /// OffBackUI resets the count to 0.
    /// </summary>
    private int logoPresses;
    public void OnbuttonuserLogo()
    {
        // Example: the first press makes the count 1 and opens the badge with a five-second timer.
        // A second press makes it 2, destroys the badge and stops the timer. Without a second
        // press, the timer closes the badge and sets the count to 0, so the next press opens it
        // again.
        logoPresses++;
        if (logoPresses % 2 == 0)
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.LoginSuccessfulView);
            // Stopping by name matches only because the branch below starts OffBackUI by its
            // string name.
            StopCoroutine("OffBackUI");
        }
        else
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.LoginSuccessfulView);
            StartCoroutine("OffBackUI");
        }
    }

    /// <summary>
    /// Destroys the badge five seconds after it opened and resets logoPresses, so the odd/even
    /// cycle starts over.
    /// </summary>
    public IEnumerator OffBackUI()
    {
        yield return new WaitForSeconds(5);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.LoginSuccessfulView);
        logoPresses = 0;
    }
}
