using UnityEngine;

public class LeafPanel : MonoBehaviour
{
    Animation ani;

    private void Awake()
    {
        ani = transform.GetComponent<Animation>();
    }

    private void OnEnable()
    {
        // Awake runs before the first OnEnable, so ani is already set here.
        ani.Play("leafParent");
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    ///隐藏Panel动画画播放
    /// </summary>
    public void ShowHidePanelAni()
    {
        ani.Play("LeafHide");
    }

    /// <summary>
    /// 移除Panel
    /// </summary>
    public void Close_Panel()
    {
        this.gameObject.SetActive(false);
    }
}
