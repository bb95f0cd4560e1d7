/*
 * Tests of the difficulty picker, the menu and the challenge, pause and prompt panels, each on a
 * fresh scene. Making a panel active with SetActive(true) runs its setup, so the tests check
 * flags, clips and child states right after activation. They close and reopen a panel to run that
 * setup again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DifficultyTests : SceneTest
{
    const string Picker = "Canvas/DifficultyPanel";

    [Fact]
    public void OpeningShowsTheCountAndStarsSetTheDifficulty()
    {
        // Both share flags are set first, so the test can see that opening the picker clears them.
        GameData.isShareMode = GameData.data.IsSharePk = true;
        Find(Picker).SetActive(true);
        Assert.True(Playing(Picker, "DifficultPanel"));
        Assert.False(GameData.isShareMode || GameData.data.IsSharePk);
        Assert.False(Find(Picker + "/Star2").activeSelf);

        var picker = Get<SelectDifficultyPanel>(Picker);
        // From one star, two presses reach three: the difficulty becomes Start3, the total image
        // uses sprite Difficult3 at 320 by 75, and Star3 shows.
        picker.AddStarNum();
        picker.AddStarNum();
        Assert.Equal(GameDifficulty.Start3, GameData.gameDifficulty);
        Assert.Equal("Difficult3", picker.total.sprite.name);
        Assert.Equal(new Vector2(320, 75), ((RectTransform)picker.total.transform).sizeDelta);
        Assert.True(Find(Picker + "/Star3").activeSelf);
    }

    [Fact]
    public void TheCountStaysWithinOneToFiveAndStarsAboveItHide()
    {
        Find(Picker).SetActive(true);
        var picker = Get<SelectDifficultyPanel>(Picker);
        // Minus at one stays at one, and six presses of Add stop at five, where the total image is
        // 320 by 80.
        picker.MinusStarNum();
        Assert.Equal(1, UIManager.manager.currentStartNum);
        for (int i = 0; i < 6; i++)
        {
            picker.AddStarNum();
        }
        Assert.Equal(5, UIManager.manager.currentStartNum);
        Assert.Equal(GameDifficulty.Start5, GameData.gameDifficulty);
        Assert.Equal(new Vector2(320, 80), ((RectTransform)picker.total.transform).sizeDelta);

        // Going from five stars down to three plays the hide clips of Star5 and Star4 but not
        // Star3; Close_Panel on Star4 then deactivates it.
        picker.MinusStarNum();
        picker.MinusStarNum();
        Assert.True(Playing(Picker + "/Star5", "Star5Hide"));
        Assert.True(Playing(Picker + "/Star4", "Star4Hide"));
        Assert.False(Playing(Picker + "/Star3", "Star3Hide"));
        Get<Star4>(Picker + "/Star4").Close_Panel();
        Assert.False(Find(Picker + "/Star4").activeSelf);
    }

    [Fact]
    public void SharePkSetsBothFlagsAndBuildsABoardUntilThePickerOpensAgain()
    {
        Find(Picker).SetActive(true);
        // SharePk sets both flags and builds the 4x4 board; closing and reopening the picker
        // clears the flags again.
        Get<SelectDifficultyPanel>(Picker).SharePkButton();
        Assert.True(GameData.isShareMode && GameData.data.IsSharePk);
        Assert.NotNull(Find("Canvas/GamePanel/Palace4Parent(Clone)"));

        Find(Picker).SetActive(false);
        Find(Picker).SetActive(true);
        Assert.False(GameData.isShareMode || GameData.data.IsSharePk);
    }
}

public class MenuTests : SceneTest
{
    [Fact]
    public void OneSlotShowsThePromotedGameAndLeavingAsksAgain()
    {
        // The challenge flag is set so the test can see that reopening the menu clears it and sets
        // the menu state.
        GameData.GameIsChallenge = true;
        Find("Canvas/MenuPanel").SetActive(false);
        // The gameId is read while the menu is closed; after reopening, the shown stone must carry
        // it, and closing again must change it.
        string asked = Language.language.PushGameInfos.gameId;
        Find("Canvas/MenuPanel").SetActive(true);
        Assert.Equal(GameState.menu, GameData.gameState);
        Assert.False(GameData.GameIsChallenge);

        // Exactly one of Push1 and Push5 shows, with the promoted icon; Stone5 is assignable to
        // Stone1, so either stone is read through one variable.
        bool first = Find("Canvas/MenuPanel/Push1").activeSelf;
        Assert.NotEqual(first, Find("Canvas/MenuPanel/Push5").activeSelf);
        string slot = first ? "Canvas/MenuPanel/Push1" : "Canvas/MenuPanel/Push5";
        Assert.Equal(Language.language.PushGameIcon, Get<Image>(slot).sprite);
        Stone1 stone = first ? Get<Stone1>("Canvas/MenuPanel/Stone1") : Get<Stone5>("Canvas/MenuPanel/Stone5");
        Assert.Equal(asked, stone.GameId);

        Find("Canvas/MenuPanel").SetActive(false);
        Assert.NotEqual(asked, Language.language.PushGameInfos.gameId);
    }

    [Fact]
    public void BothSlotsStayHiddenWithoutPromotionData()
    {
        // With no promotion games and PushInitIsOk false, reopening the menu shows neither slot.
        PromotionServer.games.Clear();
        Language.PushInitIsOk = false;
        Find("Canvas/MenuPanel").SetActive(false);
        Find("Canvas/MenuPanel").SetActive(true);
        Assert.False(Find("Canvas/MenuPanel/Push1").activeSelf || Find("Canvas/MenuPanel/Push5").activeSelf);
    }

    [Fact]
    public void HideClipsPlayAndClosePanelCloses()
    {
        Find("Canvas/ChallengePanel").SetActive(true);
        // ShowStartHidePanelAni plays ChallengePanelHide, and each panel's close method then
        // deactivates it.
        Get<ChallengePanel>("Canvas/ChallengePanel").ShowStartHidePanelAni();
        Assert.True(Playing("Canvas/ChallengePanel", "ChallengePanelHide"));

        Get<ChallengePanel>("Canvas/ChallengePanel").Close_Panel();
        Get<LeafPanel>("Canvas/leafParent").Close_Panel();
        Get<ButtonPanel>("Canvas/ButtonPanel").Close_Panel();
        Get<MenuPanel>("Canvas/MenuPanel").Close_MenuPanel();
        Assert.All(new[] { "ChallengePanel", "leafParent", "ButtonPanel", "MenuPanel" }, p => Assert.False(Find("Canvas/" + p).activeSelf));
    }

    [Theory]
    [InlineData("zh_CN.UTF-8", "九宫格", "ChinesePalaceFont")]
    [InlineData("en_US.UTF-8", "9x9", "EnglishFont")]
    public void PauseAndPromptFollowTheLanguage(string lang, string text, string font)
    {
        // The language comes from LANG, set by Start; the pause and prompt panels show only that
        // language's label, and SetDescribe("Palace9") picks the text and font for it.
        Start(lang, 1536, 2048);
        bool chinese = lang.StartsWith("zh");
        Find("Canvas/PausePanel").SetActive(true);
        Assert.Equal(GameState.pause, GameData.gameState);
        Assert.Equal(chinese, Find("Canvas/PausePanel/ChineseLabel").activeSelf);
        Assert.Equal(!chinese, Find("Canvas/PausePanel/EnglishLabel").activeSelf);

        Find("Canvas/PromatPanel").SetActive(true);
        Assert.True(Playing("Canvas/PromatPanel", "PromatPanel"));
        Assert.Equal(chinese, Find("Canvas/PromatPanel/ChineseLabel").activeSelf);
        var prompt = Get<PromatPanel>("Canvas/PromatPanel");
        prompt.SetDescribe("Palace9");
        Assert.Equal(text, prompt.PromatDescribe.text);
        Assert.Equal(font, prompt.PromatDescribe.font.name);
        // The prompt's hide clip plays on ShowHidePanelAni, and Close_Panel then deactivates it.
        prompt.ShowHidePanelAni();
        Assert.True(Playing("Canvas/PromatPanel", "PromatPanelHide"));
        prompt.Close_Panel();
        Assert.False(Find("Canvas/PromatPanel").activeSelf);
    }
}
