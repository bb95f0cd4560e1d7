using System;
using UnityEngine;
using Xunit;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new scene, as the program does, with no saved game.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Start("en_US.UTF-8", 1536, 2048);
    }

    protected static void Start(string lang, int width, int height)
    {
        PlayerPrefs.DeleteAll();
        GameData.data = new GameData();
        GameData.gameMode = GameMode.Palace4;
        GameData.gameDifficulty = GameDifficulty.Start1;
        Environment.SetEnvironmentVariable("LANG", lang);
        (Screen.width, Screen.height) = (width, height);
        Scene.Load();
    }

    protected static GameObject Find(string path) => Scene.Find(path);

    protected static T Get<T>(string path) => Scene.Find(path).GetComponent<T>();

    protected static bool Playing(string path, string clip) => Get<Animation>(path).IsPlaying(clip);
}
