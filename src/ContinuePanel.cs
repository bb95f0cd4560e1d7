using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers the saved game of GameData.gameMode: continue it, or start a new one.
/// </summary>
public class ContinuePanel : MonoBehaviour
{
    public Text Mode;
    public GameObject[] star;

    /// <summary>
    /// Shows the saved game's mode and its stars lit up to its difficulty.
    /// </summary>
    public void SetUIInfo()
    {
        Mode.text = XLocalization.Get(GameData.gameMode.ToString());
        int difficulty = (int)SavedDifficulty();
        for (int i = 0; i < star.Length; i++)
        {
            star[i].SetActive(i <= difficulty);
        }
    }

    public void ContinueGameButton()
    {
        GameDifficulty difficulty = SavedDifficulty();
        string grid = PlayerPrefs.GetString(GameData.gameMode.ToString() + difficulty + "GameInfo");
        GameData.data.Cell_mode = GameData.gameMode;
        GameData.data.Cell_difficulty = difficulty;
        GameData.data.Cell_gridValue = Array.ConvertAll(grid.Split(','), int.Parse);
        GameData.data.CellIsTure = true;
        gameObject.SetActive(false);
        GameManager.manager.StartCellGame();
    }

    public void NewGameButton()
    {
        gameObject.SetActive(false);
        UIManager.manager.StartGameButton();
    }

    static GameDifficulty SavedDifficulty()
    {
        return (GameDifficulty)Enum.Parse(typeof(GameDifficulty), PlayerPrefs.GetString(GameData.gameMode.ToString() + "GameInfo"));
    }
}
