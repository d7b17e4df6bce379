/*
 * Shows the latest notice: on start it waits 0.1 seconds and sends one GET for page one with a
 * page size of one. When the reply has code 200 and at least one entry, URLTools loads that
 * entry's thumb into imageGG and textGG shows its content.
 */
using BestHTTP;
using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NoticeView : SimpleFrame.BaseView
{
    public override SimpleFrame.ViewName GetViewName()
    {
        return SimpleFrame.ViewName.NoticeView;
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
    public RawImage imageGG;
    public Text textGG;
    public IEnumerator GetNoticePager()
    {
        yield return new WaitForSeconds(0.1f);
        GetNotice("https://apis.vrportal.example/v1/operate/getNoticeList?pageNum=1&pageSize=1");
    }

    public void GetNotice(string url)
    {
        HTTPRequest get = new HTTPRequest(new System.Uri(url), HTTPMethods.Get, (originalRequest, response) =>
        {
            // Any state other than Finished, such as an error or timeout, is ignored and leaves
            // the notice unchanged.
            if (originalRequest.State == HTTPRequestStates.Finished)
            {
                Debug.Log(response.DataAsText);
                NoticeData noticeData = JsonMapper.ToObject<NoticeData>(response.DataAsText);
                // An empty list (no notice published) leaves the notice as it is.
                if (noticeData.code == 200 && noticeData.data.Length > 0)
                {
                    NoticePageData notice = noticeData.data[0];
                    Debug.Log(notice.thumb);
                    // A fixed image-processing query is appended to the thumb URL before loading.
                    MonoSingleton<URLTools>.Instance.GetGGImage(notice.thumb + "?imageView2/0/w/675/h/765", imageGG.transform);

                    textGG.text = notice.content;

                }
            }
        });
        get.Send();
    }
    protected override void OnStart()
    {
        StartCoroutine(GetNoticePager());
    }
}
