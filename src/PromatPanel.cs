/*
 * Message popup. Each activation plays its pop-up animation and eject sound, SetDescribe fills the
 * text with a font matched to the language, and ShowHidePanelAni plays the exit animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromatPanel : MonoBehaviour
{
    /// <summary>
    /// 提示信息
    /// </summary>
    public Text PromatDescribe;
    public GameObject EnglishLabel;
    public GameObject ChineseLabel;

    // Animation组件
    Animation ani;

    private void Awake()
    {
        ani = gameObject.GetComponent<Animation>();
    }

    // Use this for initialization
    void Start()
    {
        if (Language.language.Lan=="zh")
        {
            ChineseLabel.SetActive(true);
            EnglishLabel.SetActive(false);
        }
        else
        {
            ChineseLabel.SetActive(false);
            EnglishLabel.SetActive(true);
        }
    }

    void OnEnable()
    {
        ani.Play("PromatPanel");
        SourceBase.source.PlaySound(SourceBase.source.panelEject);

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    ///设置消息提示Text
    /// </summary>
    public void SetDescribe(string des)
    {
        // des is a key looked up through XLocalization, not text to display.
        PromatDescribe.text = XLocalization.Get(des);
        // "zh" gets the Chinese font and every other language gets the English one, matching the
        // language XLocalization used for the text.
        if (Language.language.Lan == "zh")
        {
            PromatDescribe.font = UIManager.manager.ChinesePalaceFont;
        }
        else
        {
            PromatDescribe.font = UIManager.manager.EnglishFont;
        }
        
    }
    /// <summary>
    ///隐藏Panel动画画播放
    /// </summary>
    public void ShowHidePanelAni()
    {
        ani.Play("PromatPanelHide");
    }

    /// <summary>
    /// 移除提示Panel
    /// </summary>
    public void Close_Panel()
    {
        gameObject.SetActive(false);
    }
}
