/*
 * Builds the game's object tree in code under three roots, each made inactive and wired up before
 * it is switched on. "GameManager" holds the manager components, "Canvas" holds every panel, and
 * "Prefabs" holds the boards and top bar that GameManager copies. Because of this order, no Awake
 * runs until the end of Load, when the manager components' Awakes run before any panel's. Load
 * first destroys the roots of an earlier load, so it can be called again. Find resolves
 * "Root/child/..." paths, active or not, from these roots only.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene and board prefabs, built in code as they stand in Unity; all art is named
/// blank placeholders.
/// </summary>
public static class Scene
{
    /// <summary>
    /// These are the roots of the last Load. The array is empty before the first Load, so that Load
    /// destroys nothing.
    /// </summary>
    static GameObject[] roots = { };

    public static void Load()
    {
        foreach (var root in roots)
        {
            // This keeps a second Load from leaving two trees behind; Find would only ever see the
            // new roots anyway.
            UnityEngine.Object.Destroy(root);
        }
        // The list is filled before the managers switch on, because Language.Awake makes a request
        // at that moment.
        PromotionServer.games.Clear();
        PromotionServer.games.Add(new PromotionGame { gameId = "1001", icon = new Sprite("PushIcon1001") });
        PromotionServer.games.Add(new PromotionGame { gameId = "1002", icon = new Sprite("PushIcon1002") });

        var managers = Add(null, "GameManager", false);
        var ui = managers.AddComponent<UIManager>();
        var game = managers.AddComponent<GameManager>();
        managers.AddComponent<Language>();
        var source = managers.AddComponent<SourceBase>();
        // The AudioSource is added after SourceBase, but SourceBase.Awake still finds it because
        // Awake runs only on activation.
        managers.AddComponent<AudioSource>();
        (source.panelSlide, source.panelEject, source.Star, source.MenuClick) = (new AudioClip("panelSlide"), new AudioClip("panelEject"), new AudioClip("Star"), new AudioClip("MenuClick"));
        (ui.ToastFalse, ui.ChinesePalaceFont, ui.EnglishFont) = (new Sprite("ToastFalse"), new Font("ChinesePalaceFont"), new Font("EnglishFont"));

        // The Canvas switches on after the managers, so the managers' Awakes, which set their
        // static instances, run first.
        var canvas = Add(null, "Canvas", false).transform;
        // Animated panels get an Animation beside them, which ButtonPanel.Awake looks up.
        var menu = Add<MenuPanel>(canvas, "MenuPanel", true, true);
        menu.Push1 = Add<Image>(menu.transform, "Push1").gameObject;
        menu.Push5 = Add<Image>(menu.transform, "Push5").gameObject;
        menu.Stone1 = Add<Stone1>(menu.transform, "Stone1").gameObject;
        menu.Stone5 = Add<Stone5>(menu.transform, "Stone5").gameObject;
        ui.MenuPanel = menu.gameObject;
        ui.leafParent = Add<LeafPanel>(canvas, "leafParent", true, true).gameObject;
        ui.ButtonPanel = Add<ButtonPanel>(canvas, "ButtonPanel", true, true).gameObject;

        var picker = Add<SelectDifficultyPanel>(canvas, "DifficultyPanel", false, true);
        picker.stars = Stars(picker.transform);
        // Star1 gets no component; Star2 to Star5 go on indexes 1 to 4.
        picker.stars[1].AddComponent<Star2>();
        picker.stars[2].AddComponent<Star3>();
        picker.stars[3].AddComponent<Star4>();
        picker.stars[4].AddComponent<Star5>();
        // Stars 2 to 5 get the Animation that their ButtonPanel base needs, and they start hidden,
        // while Star1 stays on.
        foreach (var star in picker.stars.Skip(1))
        {
            star.AddComponent<Animation>();
            star.SetActive(false);
        }
        picker.total = Add<Image>(picker.transform, "Difficulty");
        // This makes sprites named Difficult1 to Difficult5.
        picker.DifficultSprite = Art<Sprite>("Difficult", 5);
        ui.DifficultyPanel = picker.gameObject;
        ui.ChallengePanel = Add<ChallengePanel>(canvas, "ChallengePanel", false, true).gameObject;

        var invited = Add<InvitedPanel>(canvas, "InvitedPanel", false, true);
        invited.star = Stars(invited.transform);
        invited.Mode = Add<Text>(invited.transform, "Mode");
        invited.ModeImage = Add<Image>(invited.transform, "ModeImage");
        invited.ModeSprite = Art<Sprite>("Mode", 3);
        invited.NotPlayButton = Add(invited.transform, "NotPlayButton");
        (invited.EnglishLabel, invited.ChineseLabel) = Labels(invited.transform);
        ui.InvitedPanel = invited.gameObject;

        var continuePanel = Add<ContinuePanel>(canvas, "ContinuePanel", false);
        continuePanel.Mode = Add<Text>(continuePanel.transform, "Mode");
        continuePanel.star = Stars(continuePanel.transform);
        ui.ContinuePanel = continuePanel.gameObject;
        ui.LoadingPanel = Add(canvas, "LoadingPanel", false);
        var toast = Add<ToastScript>(canvas, "ToastPanel", false);
        toast.ToastImage = Add<Image>(toast.transform, "Image");
        toast.ToastText = Add<Text>(toast.transform, "Text");
        ui.ToastPanel = toast.gameObject;
        var pause = Add<PausePanel>(canvas, "PausePanel", false);
        (pause.EnglishLabel, pause.ChineseLabel) = Labels(pause.transform);
        var prompt = Add<PromatPanel>(canvas, "PromatPanel", false, true);
        prompt.PromatDescribe = Add<Text>(prompt.transform, "Describe");
        (prompt.EnglishLabel, prompt.ChineseLabel) = Labels(prompt.transform);

        var guide = Add<GuidingPanel>(canvas, "GuidingPanel", false);
        guide.Background = Add(guide.transform, "Background");
        guide.hightLightAera = Add<Image>(guide.transform, "HightLight", false);
        guide.Guiding = new GameObject[14];
        guide.GuidingImage = new RawImage[14];
        guide.GuidingTotal = new Image[14];
        for (int i = 0; i < 14; i++)
        {
            guide.Guiding[i] = Add(guide.transform, "Guiding" + i);
            guide.GuidingImage[i] = Add<RawImage>(guide.Guiding[i].transform, "Frame");
            guide.GuidingTotal[i] = Add<Image>(guide.Guiding[i].transform, "Total");
            // Pages 0, 3, 9 and 12 get GuidingNo1 and the Animation its hide clip needs.
            // GuidingNo1.Awake runs only once the page is active, so the later Animation is still
            // found.
            if (i == 0 || i == 3 || i == 9 || i == 12)
            {
                guide.Guiding[i].AddComponent<GuidingNo1>();
                guide.Guiding[i].AddComponent<Animation>();
            }
        }
        guide.tutorialBlockTex = new Texture("tutorialBlock");
        // Each name gets one texture per page, numbered 1 to 14.
        guide.IphoneGuidingImage = Art<Texture>("IphoneGuiding", 14);
        guide.IphoneXguidingImage = Art<Texture>("IphoneXguiding", 14);
        guide.EnglishTotal = new Sprite("EnglishTotal");
        ui.GuidingPanel = guide.gameObject;
        ui.GamePanel = Add(canvas, "GamePanel", false);

        // The board prefabs, under a holder that is never active.
        var prefabs = Add(null, "Prefabs", false).transform;
        game.Palace4Parent = Board(prefabs, 4);
        game.Palace6Parent = Board(prefabs, 6);
        game.Palace9Parent = Board(prefabs, 9);
        game.PalaceUperParent = Add(prefabs, "PalaceUperParent");
        // Five buttons stand in a row at x = 0 to 800 in steps of 200, at y = 900.
        var time = Add(Add(game.PalaceUperParent.transform, "PalaceUper").transform, "TimeGround").transform;
        string[] names = { "Back", "Time", "Difficulty", "Prompt", "Pause" };
        for (int i = 0; i < names.Length; i++)
        {
            Add<Button>(time, names[i]).transform.position = new Vector3(i * 200, 900, 0);
        }

        // The Prefabs root is recorded but never activated, so its boards send no messages until
        // they are copied.
        roots = new[] { managers, canvas.gameObject, prefabs.gameObject };
        managers.SetActive(true);
        canvas.gameObject.SetActive(true);
    }

    /// <summary>
    /// The object at that path from its root, active or not.
    /// </summary>
    public static GameObject Find(string path)
    {
        // The path is split only at its first '/'. "Prefabs/Palace4Parent/Palace4" gives root
        // "Prefabs", and Transform.Find walks "Palace4Parent/Palace4". An unknown root gives null.
        string[] names = path.Split('/', 2);
        var root = roots.FirstOrDefault(r => r.name == names[0]);
        return names.Length == 1 ? root : root?.transform.Find(names[1])?.gameObject;
    }

    /// <summary>
    /// GameManager.CreatCell depends on this shape. It copies Palace{side}Parent, reaches
    /// CellParent under Palace{side}, and expects cell k to be child k with GroundBlock on it and
    /// its Text as child 0.
    /// </summary>
    static GameObject Board(Transform prefabs, int side)
    {
        var parent = Add(prefabs, "Palace" + side + "Parent");
        var palace = Add(parent.transform, "Palace" + side).transform;
        var cells = Add(palace, "CellParent").transform;
        for (int k = 0; k < side * side; k++)
        {
            var cell = Add<Button>(cells, $"Image ({k})").gameObject;
            // Cells run row by row: k = 5 on a 4x4 board sits at (100, -100), because -5 / 4
            // truncates to -1.
            cell.transform.position = new Vector3(k % side * 100, -k / side * 100, 0);
            cell.AddComponent<GroundBlock>();
            Add<Text>(cell.transform, "Text");
        }
        var buttom = Add(palace, "Buttom").transform;
        // A 4x4 board gets 7 buttons: Delete, Sign, Signs and Num1 to Num4.
        string[] names = new[] { "Delete", "Sign", "Signs" }.Concat(Enumerable.Range(1, side).Select(n => "Num" + n)).ToArray();
        for (int i = 0; i < names.Length; i++)
        {
            var button = Add(buttom, names[i]);
            button.transform.position = new Vector3(i * 100, -1000, 0);
            (i < 3 ? button : Add(button.transform, "Button")).AddComponent<Button>();
        }
        return parent;
    }

    static GameObject[] Stars(Transform panel)
    {
        return Enumerable.Range(1, 5).Select(i => Add(panel, "Star" + i)).ToArray();
    }

    static (GameObject, GameObject) Labels(Transform panel)
    {
        return (Add(panel, "EnglishLabel"), Add(panel, "ChineseLabel"));
    }

    static T[] Art<T>(string name, int count)
    {
        // T must have a constructor that takes one string, or Activator throws at run time.
        return Enumerable.Range(1, count).Select(i => (T)Activator.CreateInstance(typeof(T), name + i)).ToArray();
    }

    static GameObject Add(Transform parent, string name, bool on = true)
    {
        var go = new GameObject(name);
        // During Load every parent sits under an inactive root, so joining it here sends no
        // messages.
        go.SetActive(on);
        go.transform.SetParent(parent);
        return go;
    }

    static T Add<T>(Transform parent, string name, bool on = true, bool animated = false) where T : Component, new()
    {
        var go = Add(parent, name, on);
        if (animated)
        {
            // The Animation is added ahead of T, so T's Awake can find it.
            go.AddComponent<Animation>();
        }
        return go.AddComponent<T>();
    }
}
