/*
 * Difficulty picker. The player steps a star count between 1 and 5 with AddStarNum and
 * MinusStarNum, and SetStarsImage turns that count, held in UIManager.currentStartNum, into
 * GameData.gameDifficulty, a label sprite and the visible stars. From here the player can continue
 * or start a game, open the seed panel or start a share game. Every activation clears both share
 * flags, which only SharePkButton sets again.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectDifficultyPanel : MonoBehaviour
{
    public GameObject[] stars;
    public Sprite[] DifficultSprite;
    public Image total;

    Animation ani;
    // Use this for initialization
    void Awake()
    {
        ani = gameObject.GetComponent<Animation>();
    }
    void OnEnable()
    {

        ani.Play("DifficultPanel");
        SourceBase.source.PlaySound(SourceBase.source.panelSlide);
        SetStarsImage();
        GameData.isShareMode = false;
        GameData.data.IsSharePk = false;
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 设置自定义难度星星显示状态
    /// </summary>
    public void SetStarsImage()
    {
        // currentStartNum runs from 1 to 5, so it maps to difficulty 0 to 4 and to DifficultSprite
        // indices 0 to 4. For example, 3 stars gives (GameDifficulty)2 and DifficultSprite[2].
        GameData.gameDifficulty = (GameDifficulty)(UIManager.manager.currentStartNum-1);
        total.sprite = DifficultSprite[UIManager.manager.currentStartNum-1];

        // Counts 2, 4 and 5 use a label 80 high and counts 1 and 3 one 75 high; the width is
        // always 320.
        switch (UIManager.manager.currentStartNum)
        {
            case 1:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 75);
                break;
            case 2:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 80);
                break;
            case 3:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 75);
                break;
            case 4:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 80);
                break;
            case 5:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 80);
                break;
            default:
                break;
        }


        for (int i = 0; i < stars.Length; i++)
        {
            

            // Stars below the count are switched on; the rest play their own hide animation
            // instead of being switched off here.
            if (i < UIManager.manager.currentStartNum)
            {
                stars[i].SetActive(true);


            }
            else
            {

                // Index 0 falls to default and is never hidden, matching a count that never drops
                // below 1. Each other index expects its own StarN component, so the stars array
                // order must match.
                switch (i)
                {
                    case 1:
                        // A missing Animation ends the whole method, so the stars after this one
                        // are not updated.
                        if (stars[i].GetComponent<Star2>().ani == null)
                        {
                            return;
                        }

                        // A hide that is already playing is not restarted.
                        if (stars[i].GetComponent<Star2>().ani.isPlaying == false)
                        {
                            stars[i].GetComponent<Star2>().ShowHidePanelAni();
                        }


                        break;
                    case 2:
                        if (stars[i].GetComponent<Star3>().ani == null)
                        {
                            return;
                        }
                        if (stars[i].GetComponent<Star3>().ani.isPlaying == false)
                        {
                            stars[i].GetComponent<Star3>().ShowHidePanelAni();
                        }


                        break;
                    case 3:
                        if (stars[i].GetComponent<Star4>().ani == null)
                        {
                            return;
                        }
                        if (stars[i].GetComponent<Star4>().ani.isPlaying == false)
                        {
                            stars[i].GetComponent<Star4>().ShowHidePanelAni();
                        }


                        break;
                    case 4:
                        if (stars[i].GetComponent<Star5>().ani == null)
                        {
                            return;
                        }
                        if (stars[i].GetComponent<Star5>().ani.isPlaying == false)
                        {
                            stars[i].GetComponent<Star5>().ShowHidePanelAni();
                        }

                        break;
                    default:
                        break;
                }

            }
        }
    }

    public void AddStarNum( )
    {
        // The count is incremented before clamping: at 5 it becomes 6, is set back to 5, and no
        // sound plays. SetStarsImage still runs.
        UIManager.manager.currentStartNum++;

        if (UIManager.manager.currentStartNum > 5)
        {
            UIManager.manager.currentStartNum = 5;
        }
        else
        {
            SourceBase.source.PlaySound(SourceBase.source.Star);
        }

        SetStarsImage();
    }

    public void MinusStarNum()
    {
        // The same pattern applies at the bottom: at 1 the count drops to 0 and is reset to 1
        // without a sound.
        UIManager.manager.currentStartNum --;

        if (UIManager.manager.currentStartNum < 1)
        {
            UIManager.manager.currentStartNum = 1;
        }
        else
        {
            SourceBase.source.PlaySound(SourceBase.source.Star);
        }
     
        SetStarsImage();
    }

    public void PlayGameButton()
    {
        // The inner lookup's result is used to build the key of the outer lookup.
        Debug.Log("获取数据"+GameData.gameMode.ToString()+ PlayerPrefs.GetString(GameData.gameMode.ToString() + "GameInfo", "0") + "GameInfo  :" + PlayerPrefs.GetString(GameData.gameMode.ToString() + PlayerPrefs.GetString(GameData.gameMode.ToString() + "GameInfo", "0") + "GameInfo", "null"));
        // The key is the mode name plus "GameInfo", so a mode named Palace4 reads Palace4GameInfo.
        // The default "0" means no saved game and starts a new one; any other value opens
        // ContinuePanel.
        if (PlayerPrefs.GetString(GameData.gameMode.ToString() + "GameInfo", "0") == "0")
        {
           UIManager.manager.StartGameButton();
        }
        else
        {
            UIManager.manager.ContinuePanel.SetActive(true);
            UIManager.manager.ContinuePanel.GetComponent<ContinuePanel>().SetUIInfo();
        }

    }

    public void SeedButton()
    {
        // InvitedPanel fills itself in its own OnEnable, so activating it is enough.
        UIManager.manager.InvitedPanel.SetActive(true);
    }

    /// <summary>
    ///隐藏Panel动画画播放
    /// </summary>
    public void ShowHidePanelAni()
    {
        // This exit leads back to the menu; ShowStartHidePanelAni is the one
        // InvitedPanel.PlayButtonOnClick uses when a game starts.
        ani.Play("DifficultHideToMenu");
    }  
    /// <summary>
    /// 隐藏Panel动画画播放
    /// </summary>
    public void ShowStartHidePanelAni()
    {
        ani.Play("DifficultHide");
    }
    /// <summary>
    /// 移除难度选择Panel
    /// </summary>
    public void Close_Panel()
    {
        gameObject.SetActive(false);
    }

    public void SharePkButton()
    {
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
        // Both share flags are set before the loading panel appears and the cell coroutine starts.
        GameData.isShareMode = true;
        GameData.data.IsSharePk = true;
        //游戏开始准备界面
        UIManager.manager.LoadingPanel.SetActive(true);
        GameManager.manager.StartCreatCellCoroutine();
    }


}
