/*
 * Pause overlay that picks the Chinese or English label once in Start and sets the game state to
 * pause every time it is shown.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour
{
    public GameObject EnglishLabel;
    public GameObject ChineseLabel;

    // Use this for initialization
    void Start()
    {
        if (Language.language.Lan == "zh")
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
        GameData.gameState = GameState.pause;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
