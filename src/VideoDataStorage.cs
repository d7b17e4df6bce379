using UnityEngine;

/// <summary>
/// The state that the views share: the tab to restore, the user, and the item to pay for.
/// </summary>
public class VideoDataStorage : MonoBehaviour
{
    /// <summary>
    /// The menu tab to restore: 1 video, 2 live, 3 special.
    /// </summary>
    public int the_scene = 2;
    public bool isLoginbool;
    public string tenant_Video;
    public string user_Video;
    public int eachCost;
    public int category;
    public string videoNo;
}
