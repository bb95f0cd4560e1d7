/*
 * Opens the main menu. Each activation plays the slide-in animation and sound, sets the state to
 * menu, turns off challenge mode and may show one promoted-game slot. Each deactivation calls
 * Language.GetShowGameInfo.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuPanel : MonoBehaviour
{
    Animation ani;
    public GameObject Stone1, Stone5;//参考页

    public GameObject Push5, Push1;
    private void Awake()
    {
        ani = transform.GetComponent<Animation>();
    }
    private void OnEnable()
    {
        ani.Play("MenuPanel");
        SourceBase.source.PlaySound(SourceBase.source.panelSlide);
        GameData.gameState = GameState.menu;
        GameData.GameIsChallenge = false;
        Push1.SetActive(false);
        Push5.SetActive(false);
        // Both slots and their Stone objects stay as they were unless Language has finished push
        // setup and holds a game id.
        if (!Language.PushInitIsOk || Language.language.PushGameInfos.gameId == null)
        {
            return;
        }
        // Integer Random.Range excludes the upper bound, so r is 0 or 1 with equal odds and
        // exactly one slot is shown.
        int r = Random.Range(0, 2);
        if (r == 0)
        {
            Push1.SetActive(true);
            Push1.GetComponent<Image>().sprite = Language.language.PushGameIcon;
            Stone1.GetComponent<Stone1>().GameId = Language.language.PushGameInfos.gameId;
        }
        else if (r == 1)
        {
            Push5.SetActive(true);
            Push5.GetComponent<Image>().sprite = Language.language.PushGameIcon;
            Stone5.GetComponent<Stone5>().GameId = Language.language.PushGameInfos.gameId;
        }
        Stone1.SetActive(true);
        Stone5.SetActive(true);
    }

    private void Update()
    {

    }
    /// <summary>
    ///隐藏Panel动画画播放
    /// </summary>
    public void ShowHidePanelAni()
    {
        ani.Play("MenuPanelHide");
    }

    /// <summary>
    /// 移除菜单Panel
    /// </summary>
    public void Close_MenuPanel()
    {
        gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        Language.language.GetShowGameInfo();
    }
}
