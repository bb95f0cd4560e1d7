/*
 * Awake picks "zh" or "en" from the system language and asks the promotion server for one game. A
 * null answer leaves the previous game and PushInitIsOk as they were.
 */
using UnityEngine;

public class Language : MonoBehaviour
{
    public static Language language;
    /// <summary>
    /// The promotion data has come.
    /// </summary>
    public static bool PushInitIsOk;

    /// <summary>
    /// "zh" or "en".
    /// </summary>
    public string Lan;
    public PromotionGame PushGameInfos;
    public Sprite PushGameIcon;

    private void Awake()
    {
        language = this;
        // Any language other than Chinese gives "en".
        Lan = Application.systemLanguage == SystemLanguage.Chinese ? "zh" : "en";
        GetShowGameInfo();
    }

    /// <summary>
    /// 获取推广游戏信息
    /// </summary>
    public void GetShowGameInfo()
    {
        PromotionGame game = PromotionServer.Request();
        if (game == null)
        {
            return;
        }
        PushGameInfos = game;
        PushGameIcon = game.icon;
        PushInitIsOk = true;
    }
}
