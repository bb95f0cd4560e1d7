using UnityEngine;

/// <summary>
/// A panel that leaves through its hide clip, named after its class, and closes at the clip's end.
/// </summary>
public class ButtonPanel : MonoBehaviour
{
    public Animation ani;

    private void Awake()
    {
        ani = GetComponent<Animation>();
    }

    /// <summary>
    ///隐藏Panel动画画播放
    /// </summary>
    public void ShowHidePanelAni()
    {
        ani.Play(GetType().Name + "Hide");
    }

    /// <summary>
    /// 移除Panel
    /// </summary>
    public void Close_Panel()
    {
        gameObject.SetActive(false);
    }
}
