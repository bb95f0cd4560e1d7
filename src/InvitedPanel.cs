/*
 * Shows the details of a seeded puzzle and lets the player start it. Each activation plays an
 * eject sound and an intro animation, then SetUIInfo reads GameData to set the mode name, icon,
 * difficulty stars and whether NotPlayButton is shown. PlayButtonOnClick sends each active menu
 * panel into its hide animation, plays this panel's own exit and asks GameManager to start the
 * game. The hide methods fetch the Animation again if they run before Awake has cached it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvitedPanel : MonoBehaviour
{
    public GameObject[] star;
    public Sprite[] ModeSprite;
    public GameObject NotPlayButton;
    public Text Mode;
    public Image ModeImage;
    public GameObject EnglishLabel;
    public GameObject ChineseLabel;


    Animation ani;

    private void Awake()
    {
        ani = gameObject.GetComponent<Animation>();
    }

    // Use this for initialization
    void Start()
    {
        
    }

    void OnEnable()
    {
        SourceBase.source.PlaySound(SourceBase.source.panelEject);
        ani.Play("InvitedPanel");
        SetUIInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 根据种子编号设置个界面数据
    /// </summary>
    public void SetUIInfo()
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

        // When CellIsTure is false, the panel shows Palace4 and writes Start1 back into
        // GameData.data.Cell_difficulty, not only into the display.
        if (!GameData.data.CellIsTure)
        {
            Mode.text = XLocalization.Get("Palace4"); 
            ModeImage.sprite = ModeSprite[0];
            GameData.data.Cell_difficulty = GameDifficulty.Start1;
            // Star i is lit while i is at most the difficulty's numeric value, so a value of 2
            // lights stars 0, 1 and 2.
            for (int i = 0; i < star.Length; i++)
            {
                if (i<=(int)GameData.data.Cell_difficulty)
                {
                    star[i].SetActive(true);
                }
                else
                {
                    star[i].SetActive(false);
                }
                
            }
            NotPlayButton.SetActive(true);
        }
        else
        {
            // Takes the seventh character of the mode's enum name as the board side: "Palace9"
            // gives "9", so side is 9. A name shorter than seven characters, or one without a
            // digit there, makes Substring or int.Parse throw.
            int side = int.Parse(GameData.data.Cell_mode.ToString().Substring(6, 1));
            Debug.Log("数组长度"+GameData.data.Cell_gridValue.Length);
            // Palace9 needs exactly 81 grid values; any other count leaves NotPlayButton shown.
            if (GameData.data.Cell_gridValue.Length == side*side)
            {
                NotPlayButton.SetActive(false);
            }
            else
            {
                NotPlayButton.SetActive(true);
            }

            for (int i = 0; i < star.Length; i++)
            {
                if (i <= (int)GameData.data.Cell_difficulty)
                {
                    star[i].SetActive(true);
                }
                else
                {
                    star[i].SetActive(false);
                }

            }
            // A mode other than these three leaves the previous text and sprite in place.
            if (GameData.data.Cell_mode == GameMode.Palace4)
            {
                Mode.text = XLocalization.Get("Palace4");
                ModeImage.sprite = ModeSprite[0];
            }
            else if (GameData.data.Cell_mode == GameMode.Palace6)
            {
                Mode.text = XLocalization.Get("Palace6"); 
                ModeImage.sprite = ModeSprite[1];
            } 
            else if (GameData.data.Cell_mode == GameMode.Palace9)
            {
                Mode.text = XLocalization.Get("Palace9"); 
                ModeImage.sprite = ModeSprite[2];
            }
        }
    }
    /// <summary>
    /// 开始游戏按钮，开始游戏
    /// </summary>
    public void PlayButtonOnClick()
    {
        // Only panels that are currently active get a hide animation.
        if (UIManager.manager.DifficultyPanel.activeSelf)
            UIManager.manager.DifficultyPanel.GetComponent<SelectDifficultyPanel>().ShowStartHidePanelAni();
        if (UIManager.manager.leafParent.activeSelf)
            UIManager.manager.leafParent.GetComponent<LeafPanel>().ShowHidePanelAni();

        if (UIManager.manager.ButtonPanel.activeSelf)
            UIManager.manager.ButtonPanel.GetComponent<ButtonPanel>().ShowHidePanelAni();

        if (UIManager.manager.MenuPanel.activeSelf)
            UIManager.manager.MenuPanel.GetComponent<MenuPanel>().ShowHidePanelAni();

        if (UIManager.manager.ChallengePanel.activeSelf)
            UIManager.manager.ChallengePanel.GetComponent<ChallengePanel>().ShowStartHidePanelAni();
        // Every hide animation is started before StartCellGame runs.
        ShowHideToStartAni();
        GameManager.manager.StartCellGame();    //访问数据
    }

    public void NotPlayButtonOnClick()
    {
        // Shows the toast with the failure sprite and a fixed message that does not go through
        // XLocalization.
        UIManager.manager.ToastPanel.SetActive(true); 
        UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastFalse, "种子号错误");
    }

    public void ShowHidePanelAni()
    {
        // ani is still null if this runs on a panel that was never activated, because Awake has
        // not run yet.
        if (ani == null)
        {
            ani = gameObject.GetComponent<Animation>();
        }
        ani.Play("InvitedHide");
    }

    public void ShowHideToStartAni()
    {
        if (ani == null)
        {
            ani = gameObject.GetComponent<Animation>();
        }
        ani.Play("InvitedHideToStart");
    }


    public void Close_Panel()
    {
        gameObject.SetActive(false);
    }
}
