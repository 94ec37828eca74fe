/*
 * Wires up each scene's object tree in code: Register maps "home" and "play" to BuildHome and
 * BuildPlay, and each builder clears Panels, then creates canvases, menus and buttons and fills
 * the fields the game's components read. Most objects come from UI, so they carry a RectTransform;
 * panels go through Panel, the only way into Panels and so into Game.Screen's panel line.
 * BuildPlay adds the GameManager, sounds, menu panels, star bar and combo gauge, then Modes builds
 * six inactive mode roots, each owning two inactive levels that share one tile prefab and sprite
 * set.
 */
using System.Collections.Generic;
using OnetGame;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Gravity = HandleGameplay.ArcadeGravityDirection;
using Size = HandleGameplay.MatrixSize;

/// <summary>
/// Builds the "home" and "play" scenes from the game's classes, as their scene files would; the
/// sprites and clips are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The panels of the scene last built, for the screen.
    /// </summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();

    /// <summary>
    /// Must run before the first LoadScene of either name, which is why Game.Start calls it first.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("home", BuildHome);
        EngineHost.RegisterScene("play", BuildPlay);
        // HandleGameplay.Gravity casts from inside each tile's own collider.
        Physics2D.queriesStartInColliders = false;
    }

    static void BuildHome()
    {
        // Cleared first so the list holds only this scene's panels, not those of the scene built
        // before.
        Panels.Clear();
        Transform canvas = UI("Canvas", null).transform;
        HomeMenu menu = UI("HomeMenu", canvas).AddComponent<HomeMenu>();
        // All four menu panels, Loading included through LoadingPanel, go through Panel and so
        // appear on the panel line while active.
        menu.UI = Panel("UI", canvas);
        menu.Classic = Panel("ClassicPanel", canvas);
        menu.Arcade = Panel("ArcadePanel", canvas);
        menu.Loading = LoadingPanel(canvas);
        // Each switch state has its own named sprite, so Game.Screen's icon line shows which one a
        // switch holds.
        menu.soundOn = Blank("soundOn");
        menu.soundOff = Blank("soundOff");
        menu.musicOn = Blank("musicOn");
        menu.musicOff = Blank("musicOff");

        Transform ui = menu.UI.transform;
        // These only show a sub-panel; each sub-panel's Back hides it again.
        Button("Classic", ui, () => menu.Classic.SetActive(true));
        Button("Arcade", ui, () => menu.Arcade.SetActive(true));
        // The Image sits on the button's own object, which is what lets Game.Screen print it as an
        // icon.
        menu.Music = Button("Music", ui, menu.TurnMusic).gameObject.AddComponent<Image>();
        menu.Sound = Button("Sound", ui, menu.TurnSound).gameObject.AddComponent<Image>();
        Button("Facebook", ui, menu.Facebook);
        Button("Twitter", ui, menu.Twitter);
        Button("Rate", ui, menu.RateGame);
        // Made without a listener because the Reset component that handles it is added to the
        // button's own object on the next line.
        Button reset = Button("Reset", ui, null);
        reset.onClick.AddListener(reset.gameObject.AddComponent<Reset>().ResetAll);

        Transform classic = menu.Classic.transform;
        Button("ClassicEasy", classic, menu.OpenClassicEasy);
        Button("ClassicMedium", classic, menu.OpenClassicMedium);
        Button("ClassicHard", classic, menu.OpenClassicHard);
        // Classic and Arcade both have a Back button, so "click Back" presses whichever enabled
        // one is found first.
        Button("Back", classic, () => menu.Classic.SetActive(false));

        Transform arcade = menu.Arcade.transform;
        Button("NoMistake", arcade, menu.OpenArcadeNoMistake);
        Button("Explosion", arcade, menu.OpenArcadeExplosion);
        Button("TimeChallenge", arcade, menu.OpenArcadeTimeChallenge);
        Button("Back", arcade, () => menu.Arcade.SetActive(false));

        Sounds();
    }

    static void BuildPlay()
    {
        Panels.Clear();
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        // The template that ShowFloatingText instantiates; it needs the Text added next, since the
        // clone's label is found with GetComponent<Text>.
        game.FloatingText = UI("FloatingText", null);
        game.FloatingText.AddComponent<Text>();
        EngineHost.MakePrefab(game.FloatingText);
        Sounds();

        Transform canvas = UI("Canvas", null).transform;
        MenuManager menu = UI("MenuManager", canvas).AddComponent<MenuManager>();
        menu.soundOn = Blank("soundOn");
        menu.soundOff = Blank("soundOff");
        menu.musicOn = Blank("musicOn");
        menu.musicOff = Blank("musicOff");

        menu.GUI_StartUI = Panel("GUI_StartUI", canvas);
        Button("Play", menu.GUI_StartUI.transform, menu.PlayGame);

        menu.GUI_UI = Panel("GUI_UI", canvas);
        Transform ui = menu.GUI_UI.transform;
        Button("Pause", ui, menu.Pause);
        Button("Hint", ui, menu.Hint);
        Button("Swap", ui, menu.Swap);
        menu.Music = Button("Music", ui, menu.TurnMusic).gameObject.AddComponent<Image>();
        menu.Sound = Button("Sound", ui, menu.TurnSound).gameObject.AddComponent<Image>();
        Button("VideoAds", ui, menu.ShowVideoAdsPanel);
        Stars(ui);
        ComboGauge(ui);

        menu.GUI_Pause = Panel("GUI_Pause", canvas);
        // Resume calls the same MenuManager.Pause as the in-round Pause button.
        Button("Resume", menu.GUI_Pause.transform, menu.Pause);
        menu.GUI_Success = Panel("GUI_Success", canvas);
        Button("Next", menu.GUI_Success.transform, menu.Next);
        menu.GUI_CantLinkItems = Panel("GUI_CantLinkItems", canvas);
        // SwapsLeft is the Text given to MenuManager as swapCantLinkUI; this panel's Swap calls
        // the same handler as the in-round Swap.
        menu.swapCantLinkUI = Add<Text>("SwapsLeft", menu.GUI_CantLinkItems.transform);
        Button("Swap", menu.GUI_CantLinkItems.transform, menu.Swap);
        menu.GUI_OutOfSwap = Panel("GUI_OutOfSwap", canvas);
        menu.GUI_ShowRunOutOfTime = Panel("GUI_ShowRunOutOfTime", canvas);
        menu.GUI_WIN = Panel("GUI_WIN", canvas);
        // The pause, success, out-of-swap, out-of-time and win panels each get Restart and Home;
        // the can't-link and video panels get neither.
        foreach (GameObject panel in new[] { menu.GUI_Pause, menu.GUI_Success, menu.GUI_OutOfSwap, menu.GUI_ShowRunOutOfTime, menu.GUI_WIN })
        {
            Button("Restart", panel.transform, menu.Restart);
            Button("Home", panel.transform, menu.Home);
        }
        menu.GUI_VIDEOADS = Panel("GUI_VIDEOADS", canvas);
        menu.Loading = LoadingPanel(canvas);

        Modes(canvas);
    }

    static void Stars(Transform parent)
    {
        UI_StarsManager stars = UI("Stars", parent).AddComponent<UI_StarsManager>();
        stars.Star1 = Add<Image>("Star1", stars.transform);
        stars.Star2 = Add<Image>("Star2", stars.transform);
        stars.Star3 = Add<Image>("Star3", stars.transform);
        stars.StarBar = UI("StarBar", stars.transform).transform;
        stars.colorDisable = Color.gray;
        stars.colorEnable = Color.yellow;
    }

    static void ComboGauge(Transform parent)
    {
        GameObject combo = UI("Combo", parent);
        combo.AddComponent<Animator>();
        Combo gauge = combo.AddComponent<Combo>();
        gauge.combo = combo.AddComponent<Text>();
        // The timer Image is named ComboTimer, the name Game.Screen prints on its fill line.
        gauge.circleTimer = Add<Image>("ComboTimer", combo.transform);
    }

    /// <summary>
    /// Six mode roots, each with its saves' name and two levels; among them every matrix size,
    /// the gravity sides, Explosion's locked and explosion tiles and Time Challenge's short timer.
    /// </summary>
    static void Modes(Transform canvas)
    {
        // One tile prefab, empty filler, line effect and sprite array are shared by all twelve
        // levels.
        var tile = Tile();
        var empty = UI("Empty", null);
        empty.AddComponent<Image>();
        EngineHost.MakePrefab(empty);
        var line = Prefab("LineEffect");
        // Forty item sprites, as many as the largest maxTypeOfItems passed below.
        var sprites = new Sprite[40];
        for (int i = 0; i < sprites.Length; i++)
            sprites[i] = Blank("item" + i);

        GameModeManager modes = UI("GameModeManager", canvas).AddComponent<GameModeManager>();
        // Each level is made inactive with no parent; Mode later parents it under its mode root,
        // and Game.Board ignores a level until it is active in the hierarchy.
        HandleGameplay Level(GameMode mode, Size size, Gravity gravity, int types)
        {
            GameObject level = UI("Level", null);
            level.SetActive(false);
            // This grid's cell size, spacing and constraintCount are what Game.Board divides tile
            // offsets by.
            level.AddComponent<GridLayoutGroup>();
            HandleGameplay board = level.AddComponent<HandleGameplay>();
            board.Mode = mode;
            board.matrixSize = size;
            board._ArcadeGravityDirection = gravity;
            board.maxTypeOfItems = types;
            board.onetObj = tile;
            board.emptySprite = empty;
            board.itemSprites = sprites;
            board.LineEffect = line;
            // For a Custom level Game.Board takes rowItems, 4 here, as the row count.
            board.rowItems = 4;
            board.columnItem = 6;
            board.sizeOfItem = 100;
            return board;
        }
        GameObject Mode(string name, string message, params HandleGameplay[] levels)
        {
            GameObject root = UI(name, modes.transform);
            root.SetActive(false);
            // Every mode root, the Arcade ones too, carries GameMode_Classic; array order names
            // its levels Level1 and Level2.
            GameMode_Classic mode = root.AddComponent<GameMode_Classic>();
            mode.GameModeName = name;
            mode.Message = message;
            mode.Levels = levels;
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i].name = "Level" + (i + 1);
                levels[i].transform.SetParent(root.transform);
            }
            return root;
        }

        modes._ClassicEasy = Mode("Classic Easy", "Link the pairs",
            Level(GameMode.ClassicEasy, Size.Custom, Gravity.None, 6),
            Level(GameMode.ClassicEasy, Size.Small, Gravity.None, 30));
        modes._ClassicMedium = Mode("Classic Medium", "Link the pairs",
            Level(GameMode.ClassicMedium, Size.Medium, Gravity.None, 30),
            Level(GameMode.ClassicMedium, Size.Medium, Gravity.Down, 40));
        modes._ClassicHard = Mode("Classic Hard", "Link the pairs",
            Level(GameMode.ClassicHard, Size.Large, Gravity.Left, 36),
            Level(GameMode.ClassicHard, Size.Large, Gravity.Right, 40));
        modes.ArcadeNoMistake = Mode("No Mistake", "One wrong link loses",
            Level(GameMode.NoMistake, Size.Custom, Gravity.None, 8),
            Level(GameMode.NoMistake, Size.Small, Gravity.Up, 30));

        HandleGameplay explosion = Level(GameMode.Explosion, Size.Custom, Gravity.None, 8);
        HandleGameplay lockedTwice = Level(GameMode.Explosion, Size.Small, Gravity.Down, 30);
        // Only the second Explosion level sets these counts, 2 locked couples and 3 explosion
        // items; the first keeps the component's defaults.
        lockedTwice.ArcadeExplosionItemsLockedCouple = 2;
        lockedTwice.ArcadeExplosionItems = 3;
        modes.ArcadeExplosion = Mode("Explosion", "Explosions clear a kind", explosion, lockedTwice);

        HandleGameplay quick = Level(GameMode.TimeChallenge, Size.Custom, Gravity.Up, 8);
        // The two Time Challenge levels get timers of 20 and 30; every other level keeps the
        // component's default.
        quick.timer = 20;
        HandleGameplay medium = Level(GameMode.TimeChallenge, Size.Medium, Gravity.None, 30);
        medium.timer = 30;
        modes.ArcadeTimeChallenge = Mode("Time Challenge", "Each clear sets the clock back", quick, medium);
    }

    /// <summary>
    /// The tile: its images and effect objects, an Animator whose "correct" clip ends by calling
    /// DisableAnimator, a Button that picks it, a collider smaller than the smallest cell and a
    /// disabled Moving for gravity.
    /// </summary>
    static GameObject Tile()
    {
        GameObject tile = UI("Tile", null);
        OnetItem item = tile.AddComponent<OnetItem>();
        // The event is sent about 0.3 seconds after a "correct" trigger, roughly six frames at
        // Game.Step.
        tile.AddComponent<Animator>().AddEvent("correct", 0.3f, "DisableAnimator");
        // This Button is what Game.Run's pick command invokes, so a pick goes through
        // OnetItem.Pick.
        tile.AddComponent<Button>().onClick.AddListener(item.Pick);
        tile.AddComponent<BoxCollider2D>().size = new Vector2(60, 60);
        Moving moving = tile.AddComponent<Moving>();
        moving.speed = 1000;
        moving.enabled = false;
        item.imageBox = Add<Image>("Box", tile.transform);
        item.itemImage = Add<Image>("Item", tile.transform);
        item.normalSprite = Blank("normal");
        item.pickedSprite = Blank("picked");
        item.pickedEffect = UI("Picked", tile.transform);
        item.correctEffect = UI("Correct", tile.transform);
        item.explosionObject = UI("Explosion", tile.transform);
        item.lockedObj = UI("Locked", tile.transform);
        item.UnlockFX = Prefab("UnlockFX");
        EngineHost.MakePrefab(tile);
        return tile;
    }

    static void Sounds()
    {
        // Each build makes a new SoundManager; in the play scene it comes before the canvas.
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.music = Clip("music");
        sound.soundClick = Clip("click");
        sound.pick = Clip("pick");
        sound.wrong = Clip("wrong");
        sound.correct = Clip("correct");
        sound.swap = Clip("swap");
        sound.unlock = Clip("unlock");
    }

    static GameObject LoadingPanel(Transform canvas)
    {
        GameObject panel = Panel("Loading", canvas);
        panel.AddComponent<Loading>().text = Add<Text>("LoadingText", panel.transform);
        return panel;
    }

    /// <summary>
    /// Every object made here carries a RectTransform; a null parent leaves it at the scene root.
    /// </summary>
    static GameObject UI(string name, Transform parent)
    {
        var gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    /// <summary>
    /// The only place that adds to Panels.
    /// </summary>
    static GameObject Panel(string name, Transform parent)
    {
        GameObject panel = UI(name, parent);
        Panels.Add(panel);
        return panel;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = UI(name, null);
        EngineHost.MakePrefab(prefab);
        return prefab;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return UI(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// A null click leaves the button with no listener, as the Reset button needs before its own
    /// handler is attached.
    /// </summary>
    static Button Button(string name, Transform parent, UnityAction click)
    {
        Button button = Add<Button>(name, parent);
        if (click != null)
            button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// Named so that Game.Screen can print which sprite a button shows.
    /// </summary>
    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
