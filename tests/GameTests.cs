/*
 * Tests of starting a puzzle, opening an invited (seeded) puzzle and running the tutorial, each on
 * a fresh scene from SceneTest. They press the game's buttons through their handlers
 * (PlayGameButton, StartGameButton, SeedButton, confirmBtnOnClick), then check the static state in
 * GameData and GameManager and the panels found by scene path. Several tests depend on call order:
 * a first play saves a game that a later play finds, and the tutorial steps are confirmed one
 * after another.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NewGameTests : SceneTest
{
    /// <summary>
    /// Scene path of the difficulty picker; tests activate it before calling its buttons.
    /// </summary>
    const string Picker = "Canvas/DifficultyPanel";

    [Fact]
    public void ANewGameBuildsItsBoardFromThePuzzle()
    {
        Find(Picker).SetActive(true);
        Get<SelectDifficultyPanel>(Picker).PlayGameButton();
        Transform panel = UIManager.manager.GamePanel.transform;
        Assert.True(panel.gameObject.activeSelf);
        Assert.False(UIManager.manager.LoadingPanel.activeSelf);
        // With the default Palace4 mode from SceneTest.Start, the 4x4 board clone is the game
        // panel's first child and the upper bar clone its second.
        Assert.Equal("Palace4Parent(Clone)", panel.GetChild(0).gameObject.name);
        Assert.Equal("PalaceUperParent(Clone)", panel.GetChild(1).gameObject.name);
        // CellTotal is indexed [column, row]: cells[2, 0] is column 2 of row 0, named Image (2),
        // and cells[1, 2] is row 2, column 1, so 2 * 4 + 1 = 9.
        GroundBlock[,] cells = GameManager.manager.CellTotal;
        Assert.Equal("Image (2)", cells[2, 0].gameObject.name);
        Assert.Equal("Image (9)", cells[1, 2].gameObject.name);
        int[] grid = GameData.data.Cell_gridValue;
        // The 16 grid values are in row-major order, and each must show on the first child Text of
        // its cell, with 0 (a blank) shown as an empty string; for k = 6 the cell is cells[2, 1].
        for (int k = 0; k < 16; k++)
        {
            Assert.Equal(grid[k] == 0 ? "" : grid[k].ToString(), cells[k % 4, k / 4].transform.GetChild(0).GetComponent<Text>().text);
        }
    }

    /// <summary>
    /// Runs once per mode; side is the board width and boxRows by boxCols is one box, so 6x6 has
    /// boxes of 2 rows by 3 columns.
    /// </summary>
    [Theory]
    [InlineData(GameMode.Palace4, 4, 2, 2)]
    [InlineData(GameMode.Palace6, 6, 2, 3)]
    [InlineData(GameMode.Palace9, 9, 3, 3)]
    public void ThePuzzleIsValidForItsModeWithMoreBlanksAtMoreStars(GameMode mode, int side, int boxRows, int boxCols)
    {
        GameData.gameMode = mode;
        int[] blanks = new int[2];
        // Builds a puzzle at one star and then at five stars, keeping each blank count in
        // blanks[i].
        foreach (var (difficulty, i) in new[] { (GameDifficulty.Start1, 0), (GameDifficulty.Start5, 1) })
        {
            GameData.gameDifficulty = difficulty;
            UIManager.manager.StartGameButton();
            int[] grid = GameData.data.Cell_gridValue;
            Assert.Equal(side * side, grid.Length);
            Assert.True(GameData.data.CellIsTure);
            blanks[i] = grid.Count(v => v == 0);
            // For each index a, the test checks row a, column a and box a.
            for (int a = 0; a < side; a++)
            {
                // side / boxCols is the number of boxes across, and boxes are numbered row by row.
                // In 6x6, box a = 3 with j = 4 gives row (3 / 2) * 2 + 4 / 3 = 3 and column 3 % 2
                // * 3 + 4 % 3 = 4, so index 3 * 6 + 4 = 22.
                int[][] units =
                {
                    Enumerable.Range(0, side).Select(c => grid[a * side + c]).ToArray(),
                    Enumerable.Range(0, side).Select(r => grid[r * side + a]).ToArray(),
                    Enumerable.Range(0, side).Select(j => grid[(a / (side / boxCols) * boxRows + j / boxCols) * side + a % (side / boxCols) * boxCols + j % boxCols]).ToArray(),
                };
                foreach (int[] unit in units)
                {
                    // Blanks (0) are skipped; each given value must lie in 1..side and appear at
                    // most once in its unit.
                    int[] given = unit.Where(v => v != 0).ToArray();
                    Assert.All(given, v => Assert.InRange(v, 1, side));
                    Assert.Equal(given.Length, given.Distinct().Count());
                }
            }
        }
        // More stars must leave strictly more blanks, comparing Start5 with Start1.
        Assert.True(blanks[1] > blanks[0]);
    }

    [Fact]
    public void TheSavedGameOpensContinueWhichRestoresItOrStartsANewOne()
    {
        Find(Picker).SetActive(true);
        // Start2 is set before the first play, so the saved game carries two stars, which the
        // continue panel shows below.
        GameData.gameDifficulty = GameDifficulty.Start2;
        Get<SelectDifficultyPanel>(Picker).PlayGameButton();
        // The saved grid is kept and the live grid is zeroed, so only ContinueGameButton can bring
        // the saved values back.
        int[] saved = GameData.data.Cell_gridValue;
        GameData.data.Cell_gridValue = new int[16];

        // With a game already saved, playing again opens the continue panel, showing the 4x4 mode
        // and exactly two stars.
        Get<SelectDifficultyPanel>(Picker).PlayGameButton();
        Assert.True(Find("Canvas/ContinuePanel").activeSelf);
        Assert.Equal("4x4", Get<Text>("Canvas/ContinuePanel/Mode").text);
        Assert.True(Find("Canvas/ContinuePanel/Star2").activeSelf);
        Assert.False(Find("Canvas/ContinuePanel/Star3").activeSelf);
        Get<ContinuePanel>("Canvas/ContinuePanel").ContinueGameButton();
        Assert.Equal(saved, GameData.data.Cell_gridValue);
        Assert.Equal(GameDifficulty.Start2, GameData.data.Cell_difficulty);
        Assert.False(Find("Canvas/ContinuePanel").activeSelf);

        // The continue panel opens again; the difficulty set before NewGameButton, Start5, is the
        // one the new game records.
        Get<SelectDifficultyPanel>(Picker).PlayGameButton();
        GameData.gameDifficulty = GameDifficulty.Start5;
        Get<ContinuePanel>("Canvas/ContinuePanel").NewGameButton();
        Assert.Equal(GameDifficulty.Start5, GameData.data.Cell_difficulty);
        Assert.False(Find("Canvas/ContinuePanel").activeSelf);
    }
}

public class InvitedTests : SceneTest
{
    const string Invited = "Canvas/InvitedPanel";

    /// <summary>
    /// Fills GameData.data with a game of the given mode, difficulty and cell count, then opens the
    /// picker and presses SeedButton so the invited panel shows it.
    /// </summary>
    static void Seed(GameMode mode, GameDifficulty difficulty, int cells)
    {
        GameData.data = new GameData { CellIsTure = true, Cell_mode = mode, Cell_difficulty = difficulty, Cell_gridValue = new int[cells] };
        Find("Canvas/DifficultyPanel").SetActive(true);
        Get<SelectDifficultyPanel>("Canvas/DifficultyPanel").SeedButton();
    }

    [Fact]
    public void PlayHidesTheOpenPanelsAndStartsThePuzzle()
    {
        // The mode and cell count match (9 * 9 = 81), so the panel offers Play and hides
        // NotPlayButton.
        Seed(GameMode.Palace9, GameDifficulty.Start3, 81);
        Assert.Equal("9x9", Get<Text>(Invited + "/Mode").text);
        Assert.Equal("Mode3", Get<Image>(Invited + "/ModeImage").sprite.name);
        Assert.True(Find(Invited + "/Star3").activeSelf);
        Assert.False(Find(Invited + "/Star4").activeSelf);
        Assert.False(Find(Invited + "/NotPlayButton").activeSelf);

        Get<InvitedPanel>(Invited).PlayButtonOnClick();
        // Play starts hide clips on the picker, leaves, button panel, menu and the invited panel
        // itself, and builds the 81-cell 9x9 board.
        Assert.True(Playing("Canvas/DifficultyPanel", "DifficultHide"));
        Assert.True(Playing("Canvas/leafParent", "LeafHide"));
        Assert.True(Playing("Canvas/ButtonPanel", "ButtonPanelHide"));
        Assert.True(Playing("Canvas/MenuPanel", "MenuPanelHide"));
        Assert.True(Playing(Invited, "InvitedHideToStart"));
        Assert.Equal(81, GameManager.manager.CellTotal.Length);
        Assert.NotNull(Find("Canvas/GamePanel/Palace9Parent(Clone)"));
    }

    [Fact]
    public void UnplayableDataKeepsNotPlayOn()
    {
        // With no Seed, GameData.data is the empty one from SceneTest.Start, which shows as 4x4 at
        // one star and gets NotPlayButton.
        Find("Canvas/DifficultyPanel").SetActive(true);
        Get<SelectDifficultyPanel>("Canvas/DifficultyPanel").SeedButton();
        Assert.Equal("4x4", Get<Text>(Invited + "/Mode").text);
        Assert.True(Find(Invited + "/Star1").activeSelf);
        Assert.False(Find(Invited + "/Star2").activeSelf);
        Assert.True(Find(Invited + "/NotPlayButton").activeSelf);

        // The panel is closed first so that seeding opens it again; Palace6 with 16 cells does not
        // match 6 * 6 = 36, so it still counts as unplayable.
        Find(Invited).SetActive(false);
        Seed(GameMode.Palace6, GameDifficulty.Start2, 16);
        Assert.True(Find(Invited + "/NotPlayButton").activeSelf);

        // NotPlay shows the toast with the ToastFalse sprite and the seed-error text.
        Get<InvitedPanel>(Invited).NotPlayButtonOnClick();
        Assert.True(Find("Canvas/ToastPanel").activeSelf);
        Assert.Equal(UIManager.manager.ToastFalse, Get<Image>("Canvas/ToastPanel/Image").sprite);
        Assert.Equal("种子号错误", Get<Text>("Canvas/ToastPanel/Text").text);
    }
}

public class TutorialTests : SceneTest
{
    /// <summary>
    /// Path prefix of the 4x4 board clone; tutorial tests use the default Palace4 mode.
    /// </summary>
    const string Board = "Canvas/GamePanel/Palace4Parent(Clone)/Palace4/";

    /// <summary>
    /// Whether the button under Board is enabled; the tutorial locks and unlocks input this way.
    /// </summary>
    static bool Enabled(string path) => Get<Button>(Board + path).enabled;

    [Fact]
    public void OnlyTheFirst4x4GameOpensTheTutorial()
    {
        // A 6x6 start does not open the guide. The first 4x4 start does, and after the guide is
        // closed, a second 4x4 start does not.
        GameData.gameMode = GameMode.Palace6;
        UIManager.manager.StartGameButton();
        Assert.False(UIManager.manager.GuidingPanel.activeSelf);
        GameData.gameMode = GameMode.Palace4;
        UIManager.manager.StartGameButton();
        Assert.True(UIManager.manager.GuidingPanel.activeSelf);
        UIManager.manager.GuidingPanel.SetActive(false);
        UIManager.manager.StartGameButton();
        Assert.False(UIManager.manager.GuidingPanel.activeSelf);
    }

    [Fact]
    public void EachStepUnlocksAndHighlightsWhatItAsksFor()
    {
        // At first, all 16 cells, Delete, the number buttons and the Prompt button are disabled,
        // and only the first guide page shows.
        UIManager.manager.StartGameButton();
        var guide = Get<GuidingPanel>("Canvas/GuidingPanel");
        Assert.All(GameManager.manager.CellTotal.Cast<GroundBlock>(), gb => Assert.False(gb.GetComponent<Button>().enabled));
        Assert.False(Enabled("Buttom/Delete") || Enabled("Buttom/Num3/Button"));
        Assert.False(Get<Button>("Canvas/GamePanel/PalaceUperParent(Clone)/PalaceUper/TimeGround/Prompt").enabled);
        Assert.Equal(1, guide.Guiding.Count(g => g.activeSelf));
        Assert.Equal("tutorialBlock", guide.GuidingImage[0].texture.name);

        // Step 0 unlocks Image (2), moves the highlight onto it and hides page 0; that cell gets
        // no Canvas.
        guide.confirmBtnOnClick(0);
        Assert.True(Enabled("CellParent/Image (2)"));
        Assert.Equal(Find(Board + "CellParent/Image (2)").transform.position, guide.hightLightAera.transform.position);
        Assert.Null(Get<Canvas>(Board + "CellParent/Image (2)"));
        Assert.True(Playing("Canvas/GuidingPanel/Guiding0", "GuidingNo1Hide"));

        // Step 1 locks the cell again, unlocks Num3, scales the highlight to 0.8, raises Num3 with
        // a Canvas at sortingOrder 10 and moves on to page 2.
        guide.confirmBtnOnClick(1);
        Assert.False(Enabled("CellParent/Image (2)"));
        Assert.True(Enabled("Buttom/Num3/Button"));
        Assert.Equal(Find(Board + "Buttom/Num3").transform.position, guide.hightLightAera.transform.position);
        Assert.Equal(new Vector3(0.8f, 0.8f, 0), guide.hightLightAera.transform.localScale);
        Assert.Equal(10, Get<Canvas>(Board + "Buttom/Num3").sortingOrder);
        Assert.True(guide.Guiding[2].activeSelf && !guide.Guiding[1].activeSelf);

        // Steps 2 to 9 are confirmed in order; by the end Delete is unlocked and raised, Num3 has
        // lost its Canvas, Num2 stays locked and page 10 shows.
        for (int step = 2; step <= 9; step++)
        {
            guide.confirmBtnOnClick(step);
        }
        Assert.True(Enabled("Buttom/Delete"));
        Assert.False(Enabled("Buttom/Num2/Button"));
        Assert.Null(Get<Canvas>(Board + "Buttom/Num3"));
        Assert.Equal(10, Get<Canvas>(Board + "Buttom/Delete").sortingOrder);
        Assert.True(guide.Guiding[10].activeSelf);

        // Step 10 keeps the Canvas on Delete, widens the highlight to 1.1 by 0.6 and moves on to
        // page 11.
        guide.confirmBtnOnClick(10);
        Assert.NotNull(Get<Canvas>(Board + "Buttom/Delete"));
        Assert.Equal(new Vector3(1.1f, 0.6f, 0), guide.hightLightAera.transform.localScale);
        Assert.True(guide.Guiding[11].activeSelf && !guide.Guiding[10].activeSelf);
    }

    [Fact]
    public void SetImageFitsThePagesToAnEnglishIphoneX()
    {
        // On an English 1125x2436 screen, every guide image uses the English sprite and the iPhone
        // X textures, and page 13 is sized 921.6 by 1064.4.
        Start("en_US.UTF-8", 1125, 2436);
        UIManager.manager.StartGameButton();
        var guide = Get<GuidingPanel>("Canvas/GuidingPanel");
        Assert.All(guide.GuidingTotal, image => Assert.Equal(guide.EnglishTotal, image.sprite));
        Assert.Equal(guide.IphoneXguidingImage, guide.GuidingImage.Select(image => image.texture));
        Assert.Equal(new Vector2(921.6f, 1064.4f), ((RectTransform)guide.GuidingImage[13].transform).sizeDelta);
    }
}
