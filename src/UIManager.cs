using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager manager;

    public GameObject GamePanel, DifficultyPanel, leafParent, ButtonPanel, MenuPanel, ChallengePanel, ToastPanel, InvitedPanel, ContinuePanel, LoadingPanel, GuidingPanel;
    public Sprite ToastFalse;
    public Font ChinesePalaceFont, EnglishFont;
    /// <summary>
    /// Star count chosen in the difficulty picker, 1-5.
    /// </summary>
    public int currentStartNum = 1;

    private void Awake()
    {
        manager = this;
        // The screen's shape tells the device: taller than 2:1 is an iphoneX, taller than 1.7:1 an iphone.
        float ratio = (float)Screen.height / Screen.width;
        if (ratio > 2)
        {
            GameData.model = Model.iphoneX;
        }
        else if (ratio > 1.7f)
        {
            GameData.model = Model.iphone;
        }
        else
        {
            GameData.model = Model.ipad;
        }
    }

    /// <summary>
    /// 开始新游戏
    /// </summary>
    public void StartGameButton()
    {
        LoadingPanel.SetActive(true);
        GameManager.manager.StartCreatCellCoroutine();
    }
}
