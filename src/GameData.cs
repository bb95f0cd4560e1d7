public enum GameMode
{
    Palace4,
    Palace6,
    Palace9
}

public enum GameDifficulty
{
    Start1,
    Start2,
    Start3,
    Start4,
    Start5
}

public enum GameState
{
    menu,
    pause
}

/// <summary>
/// ipad comes first: it is the default device.
/// </summary>
public enum Model
{
    ipad,
    iphone,
    iphoneX
}

/// <summary>
/// The game's state, and one puzzle: its mode, difficulty and grid.
/// </summary>
public class GameData
{
    /// <summary>
    /// The current puzzle.
    /// </summary>
    public static GameData data = new GameData();
    public static GameMode gameMode;
    public static GameDifficulty gameDifficulty;
    public static GameState gameState;
    public static Model model;
    public static bool GameIsChallenge;
    public static bool isShareMode;

    /// <summary>
    /// The puzzle holds data that can be played.
    /// </summary>
    public bool CellIsTure;
    public GameMode Cell_mode;
    public GameDifficulty Cell_difficulty;
    /// <summary>
    /// side × side values row by row, 0 for a blank.
    /// </summary>
    public int[] Cell_gridValue;
    public bool IsSharePk;
}
