using BestHTTP;
using LitJson;
using SimpleFrame;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Talks to the portal's web API: fills the views' lists and images, logs the user in and out and
/// sends the pay request. A request that cannot reach the server opens WifiInterruptView.
/// </summary>
public class URLTools : MonoBehaviour
{
    private const string ListsUrl = "https://apis.vrportal.example/v1/operate/";
    private const string OpenUrl = "https://open.vrportal.example/";

    /// <summary>
    /// True while AreaItems holds the area list, false while it holds the followed channels.
    /// </summary>
    public bool isarea;
    public List<Transform> AreaItems = new List<Transform>();
    public List<Transform> VideoItems = new List<Transform>();

    public void AreaItemsRoottransform()
    {
        Gather(ViewName.AreaView, AreaItems);
    }

    public void VideoItemsRoottransform()
    {
        Gather(ViewName.Video_PanelView, VideoItems);
    }

    public void LiveItemsRoottransform()
    {
        Gather(ViewName.Live_PanelView, VideoItems);
    }

    public void SpecialItemsRoottransform()
    {
        Gather(ViewName.Special_PanelView, VideoItems);
    }

    public void MyFollowedPageDataListtransform()
    {
        isarea = false;
        Gather(ViewName.MyConcernsView, AreaItems);
    }

    public void GetAreaPager()
    {
        Pager(ListsUrl + "getAreaList?", AreaItems, ViewName.AreaView, null);
    }

    public void GetVideoPager()
    {
        Pager(ListsUrl + "getVideoList?", VideoItems, ViewName.Video_PanelView, item => Pay(item, 1));
    }

    public void GetLivePager()
    {
        Pager(ListsUrl + "getLiveList?", VideoItems, ViewName.Live_PanelView, item => Pay(item, 2));
    }

    public void GetSpecialPager()
    {
        Pager(ListsUrl + "getSpecialList?", VideoItems, ViewName.Special_PanelView, OpenSpecial);
    }

    public void MyFollowedPageDataListtransformPager()
    {
        Pager(MemberUrl("getFollowedList?"), AreaItems, ViewName.MyConcernsView, null);
    }

    /// <summary>
    /// Shows the member's nickname on the menu's user logo. A guest requests nothing.
    /// </summary>
    public void GetPersonalPager()
    {
        if (!MonoSingleton<VideoDataStorage>.Instance.isLoginbool) return;
        Call(MemberUrl("getPersonalInfo"), HTTPMethods.Get, data => View(ViewName.MenuView).Find("userLogo/nickname").GetComponent<Text>().text = (string)data["nickname"], Debug.Log).Send();
    }

    public void GetGGImage(string url, Transform image)
    {
        Request(url, HTTPMethods.Get, response => image.GetComponent<RawImage>().texture = response.DataAsTexture2D).Send();
    }

    /// <summary>
    /// Logs in with LoginView's account and password. An empty field or a refusal opens PromptLogin_View.
    /// </summary>
    public void LoginButton()
    {
        string account = View(ViewName.LoginView).Find("account").GetComponent<InputField>().text;
        string password = View(ViewName.LoginView).Find("password").GetComponent<InputField>().text;
        if (account == "" || password == "")
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.PromptLogin_View);
            return;
        }
        HTTPRequest request = Call(OpenUrl + "v1/m/login", HTTPMethods.Post, data =>
        {
            MonoSingleton<VideoDataStorage>.Instance.isLoginbool = true;
            MonoSingleton<VideoDataStorage>.Instance.tenant_Video = (string)data["tenant"];
            MonoSingleton<VideoDataStorage>.Instance.user_Video = (string)data["user"];
            SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.LoginSuccessfulView);
        }, msg => SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.PromptLogin_View));
        request.AddField("account", account);
        request.AddField("password", password);
        request.Send();
    }

    public void OutLoginButton()
    {
        MonoSingleton<VideoDataStorage>.Instance.isLoginbool = false;
        MonoSingleton<VideoDataStorage>.Instance.tenant_Video = null;
        MonoSingleton<VideoDataStorage>.Instance.user_Video = null;
    }

    /// <summary>
    /// Closes PayToWatchView once the server takes the payment; otherwise logs the server's msg.
    /// </summary>
    public void CheckVideoPay(string url)
    {
        Call(url, HTTPMethods.Get, data => SimpleFrame.MonoSingleton<ViewManager>.Instance.CloseView(ViewName.PayToWatchView), Debug.Log).Send();
    }

    /// <summary>
    /// A paid item asks a guest to log in, and shows a member its price in a new PayToWatchView.
    /// </summary>
    private void Pay(ListPageData item, int category)
    {
        if (item.eachCost <= 0) return;
        if (!MonoSingleton<VideoDataStorage>.Instance.isLoginbool)
        {
            SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.PromptLogin_View);
            return;
        }
        MonoSingleton<VideoDataStorage>.Instance.eachCost = item.eachCost;
        MonoSingleton<VideoDataStorage>.Instance.category = category;
        MonoSingleton<VideoDataStorage>.Instance.videoNo = item.no;
        SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(ViewName.PayToWatchView);
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.PayToWatchView);
    }

    /// <summary>
    /// Opens the topic's details view by its type and fills its slots with the topic's items.
    /// </summary>
    private void OpenSpecial(ListPageData topic)
    {
        ViewName name = topic.type == 2 ? ViewName.SpecialDetailsLiveView : ViewName.SpecialDetailsVideoView;
        SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(name);
        View(name).Find("back").GetComponent<Button>().onClick.AddListener(() => SimpleFrame.MonoSingleton<ViewManager>.Instance.DestroyView(name));
        Gather(name, VideoItems);
        Pager(ListsUrl + "getSpecialDetails?specialNo=" + topic.no + "&", VideoItems, name, null);
    }

    private Transform View(ViewName name)
    {
        return SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(name).transform;
    }

    private string MemberUrl(string path)
    {
        return OpenUrl + MonoSingleton<VideoDataStorage>.Instance.tenant_Video + "/" + MonoSingleton<VideoDataStorage>.Instance.user_Video + "/v1/m/" + path;
    }

    /// <summary>
    /// Gathers the item slots of the view into the list.
    /// </summary>
    private void Gather(ViewName name, List<Transform> items)
    {
        items.Clear();
        foreach (Transform slot in View(name).Find("Items"))
        {
            items.Add(slot);
        }
    }

    /// <summary>
    /// Fills the slots with page 1 of the list, pageSize the number of slots. Where the view has right
    /// and left buttons, they show the next and the previous page, never below 1; an empty page is not shown.
    /// </summary>
    private void Pager(string url, List<Transform> items, ViewName name, Action<ListPageData> click)
    {
        int page = 1;
        Action<int> show = number => Call(url + "pageNum=" + number + "&pageSize=" + items.Count, HTTPMethods.Get, data =>
        {
            List<ListPageData> list = JsonMapper.ToObject<List<ListPageData>>(data.ToJson());
            if (list.Count == 0 && number > 1) return;
            page = number;
            Fill(items, list, click);
        }, Debug.Log).Send();
        show(1);
        Transform right = View(name).Find("right");
        if (right == null) return;
        right.GetComponentInChildren<Button>().onClick.AddListener(() => show(page + 1));
        View(name).Find("left").GetComponentInChildren<Button>().onClick.AddListener(() => show(Math.Max(1, page - 1)));
    }

    private void Fill(List<Transform> items, List<ListPageData> list, Action<ListPageData> click)
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(i < list.Count);
            if (i >= list.Count) continue;
            ListPageData item = list[i];
            items[i].GetComponentInChildren<Text>().text = item.title;
            GetGGImage(item.thumb, items[i]);
            if (click == null) continue;
            items[i].GetComponent<Button>().onClick.RemoveAllListeners();
            items[i].GetComponent<Button>().onClick.AddListener(() => click(item));
        }
    }

    /// <summary>
    /// A reply is {"code":200,"data":...}; any other code hands its msg to failed.
    /// </summary>
    private HTTPRequest Call(string url, HTTPMethods method, Action<JsonData> done, Action<object> failed)
    {
        return Request(url, method, response =>
        {
            JsonData reply = JsonMapper.ToObject(response.DataAsText);
            if ((int)reply["code"] == 200)
            {
                done(reply["data"]);
            }
            else
            {
                failed(reply["msg"]);
            }
        });
    }

    private HTTPRequest Request(string url, HTTPMethods method, Action<HTTPResponse> done)
    {
        return new HTTPRequest(new Uri(url), method, (originalRequest, response) =>
        {
            if (originalRequest.State == HTTPRequestStates.Finished)
            {
                done(response);
            }
            else
            {
                SimpleFrame.MonoSingleton<ViewManager>.Instance.OpenView(ViewName.WifiInterruptView);
            }
        });
    }
}
