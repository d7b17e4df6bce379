/// <summary>
/// A reply of the notice list.
/// </summary>
public class NoticeData
{
    public int code;
    public string msg;
    public NoticePageData[] data;
}

public class NoticePageData
{
    public string thumb;
    public string content;
}

/// <summary>
/// An item of the other lists: an area, video, live, special topic or followed channel. A special
/// topic's type is 1 for video, 2 for live.
/// </summary>
public class ListPageData
{
    public string no;
    public string title;
    public string thumb;
    public int eachCost;
    public int type;
}
