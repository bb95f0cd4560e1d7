using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the puzzles and builds their boards under UIManager's GamePanel.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager manager;

    public GameObject Palace4Parent, Palace6Parent, Palace9Parent, PalaceUperParent;
    /// <summary>
    /// The board's cells by [CellX, CellY].
    /// </summary>
    public GroundBlock[,] CellTotal;

    private void Awake()
    {
        manager = this;
    }

    /// <summary>
    /// Makes a new puzzle of GameData.gameMode at GameData.gameDifficulty into GameData.data, then
    /// builds its board.
    /// </summary>
    public void StartCreatCellCoroutine()
    {
        int side = Side(GameData.gameMode);
        // Boxes are 2x2 on 4x4, 2 rows by 3 columns on 6x6 and 3x3 on 9x9.
        int boxRows = side == 9 ? 3 : 2;
        int boxCols = side / boxRows;
        // A solved grid, shuffled: digits swapped, rows within their band, columns within their stack.
        int[] digits = Shuffled(side, side);
        int[] rows = Shuffled(side, boxRows);
        int[] cols = Shuffled(side, boxCols);
        int[] grid = new int[side * side];
        for (int k = 0; k < grid.Length; k++)
        {
            int r = rows[k / side];
            grid[k] = digits[(boxCols * (r % boxRows) + r / boxRows + cols[k % side]) % side] + 1;
        }
        // From 20% of the cells blank at one star up to 60% at five.
        int[] cells = Shuffled(grid.Length, grid.Length);
        for (int i = 0; i < grid.Length * (2 + (int)GameData.gameDifficulty) / 10; i++)
        {
            grid[cells[i]] = 0;
        }

        GameData.data.Cell_mode = GameData.gameMode;
        GameData.data.Cell_difficulty = GameData.gameDifficulty;
        GameData.data.Cell_gridValue = grid;
        GameData.data.CellIsTure = true;
        StartCellGame();
    }

    /// <summary>
    /// Builds the board of the puzzle in GameData.data.
    /// </summary>
    public void StartCellGame()
    {
        StartCoroutine(CreatCell());
    }

    IEnumerator CreatCell()
    {
        GameData data = GameData.data;
        Transform panel = UIManager.manager.GamePanel.transform;
        while (panel.childCount > 0)
        {
            Destroy(panel.GetChild(0).gameObject);
        }
        GameObject board = data.Cell_mode == GameMode.Palace4 ? Palace4Parent : data.Cell_mode == GameMode.Palace6 ? Palace6Parent : Palace9Parent;
        Instantiate(board, panel);
        Instantiate(PalaceUperParent, panel);
        yield return null;

        int side = Side(data.Cell_mode);
        Transform cellParent = panel.GetChild(0).GetChild(0).Find("CellParent");
        CellTotal = new GroundBlock[side, side];
        for (int k = 0; k < side * side; k++)
        {
            GroundBlock gb = cellParent.GetChild(k).GetComponent<GroundBlock>();
            gb.CellX = k % side;
            gb.CellY = k / side;
            CellTotal[gb.CellX, gb.CellY] = gb;
            gb.transform.GetChild(0).GetComponent<Text>().text = data.Cell_gridValue[k] == 0 ? "" : data.Cell_gridValue[k].ToString();
        }

        // Read back by SelectDifficultyPanel.PlayGameButton and ContinuePanel.
        string mode = data.Cell_mode.ToString();
        PlayerPrefs.SetString(mode + "GameInfo", data.Cell_difficulty.ToString());
        PlayerPrefs.SetString(mode + data.Cell_difficulty + "GameInfo", string.Join(",", data.Cell_gridValue));

        UIManager.manager.LoadingPanel.SetActive(false);
        UIManager.manager.GamePanel.SetActive(true);
        // The tutorial opens on the first 4x4 game only.
        if (data.Cell_mode == GameMode.Palace4 && PlayerPrefs.GetInt("GuidingIsShown", 0) == 0)
        {
            PlayerPrefs.SetInt("GuidingIsShown", 1);
            UIManager.manager.GuidingPanel.SetActive(true);
        }
    }

    /// <summary>
    /// The side of the mode's grid, the digit in its name: 9 for Palace9.
    /// </summary>
    static int Side(GameMode mode)
    {
        return int.Parse(mode.ToString().Substring(6, 1));
    }

    /// <summary>
    /// A random order of 0..n-1 in which each index stays within its group of group indexes.
    /// </summary>
    static int[] Shuffled(int n, int group)
    {
        int[] order = new int[n];
        for (int i = 0; i < n; i++)
        {
            int j = i - i % group + Random.Range(0, i % group + 1);
            order[i] = order[j];
            order[j] = i;
        }
        return order;
    }
}
