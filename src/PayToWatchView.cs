/*
 * Pay prompt for a video: on start it writes VideoDataStorage.eachCost into the "money" text
 * child. EnterPay builds a pay request URL from the stored tenant, user, category and videoNo and
 * passes it to URLTools.CheckVideoPay. OffVideoKeyView closes the prompt without destroying it.
 */
using SimpleFrame;
using UnityEngine;

public class PayToWatchView : BaseView
{

    public override ViewName GetViewName()
    {
        return ViewName.PayToWatchView;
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
        SimpleFrame.MonoSingleton<ViewManager>.Instance.GetView(ViewName.PayToWatchView).transform.Find("money").GetComponent<UnityEngine.UI.Text>().text = MonoSingleton<VideoDataStorage>.Instance.eachCost.ToString();
    }

    public void OffVideoKeyView()
    {
        SimpleFrame.MonoSingleton<ViewManager>.Instance.CloseView(ViewName.PayToWatchView);
    }

    public void EnterPay()
    {
        // videoNo is sent as the liveNo parameter.
        MonoSingleton<URLTools>.Instance.CheckVideoPay("https://open.vrportal.example/" + MonoSingleton<VideoDataStorage>.Instance.tenant_Video + "/" + MonoSingleton<VideoDataStorage>.Instance.user_Video + "/v1/m/doPayForVisit?category=" + MonoSingleton<VideoDataStorage>.Instance.category + "&liveNo=" + MonoSingleton<VideoDataStorage>.Instance.videoNo);
    }

}
