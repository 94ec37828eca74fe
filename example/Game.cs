/*
 * Drives the game from typed commands over a simulated engine loop. Start registers the scene
 * builders, optionally seeds Unity's random generator, loads "home" and advances two frames of
 * Step seconds, so it must run before Run or Screen. Run parses one command into a button click, a
 * tile pick or a run of frames, then always advances one more frame and returns Screen. Board
 * rebuilds the active level's grid from each tile's world position, and Screen gathers panels,
 * texts, audio, stars, the combo gauge, that grid and the GameManager figures into one text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts on the home scene, runs the typed commands (click NAME, pick ROW COL,
/// wait SECONDS) and prints the screen after each.
/// </summary>
public static class Game
{
    /// <summary>
    /// Seconds per simulated frame; wait divides by it, so "wait 1" runs RoundToInt(1 / 0.05) = 20
    /// frames, and Run then adds one more.
    /// </summary>
    public const float Step = 0.05f;

    public static void Start(int? seed)
    {
        Scenes.Register();
        if (seed.HasValue)
            UnityEngine.Random.InitState(seed.Value);
        SceneManager.LoadScene("home");
        EngineHost.Frame(Step);
        EngineHost.Frame(Step);
    }

    /// <summary>
    /// Runs one command and a frame, and returns the screen; an unknown command or name changes
    /// nothing and says so.
    /// </summary>
    public static string Run(string command)
    {
        // Empty entries are dropped, so extra spaces don't count as words; a blank command leaves
        // verb empty and falls through to the unknown-command reply.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        if (verb == "click" && words.Length == 2)
        {
            // Only enabled buttons with the exact name match; several names repeat, such as Back,
            // Swap, Restart and Home, and then the first one found is clicked.
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.enabled && b.name == words[1]);
            if (button == null)
                return "no button named " + words[1];
            button.onClick.Invoke();
        }
        else if (verb == "pick" && words.Length == 3 && int.TryParse(words[1], out int row) && int.TryParse(words[2], out int column))
        {
            OnetItem[,] board = Board();
            // Bounds are checked before indexing, so an out-of-range row or column, like an empty
            // cell or a null board, gets the no-tile reply instead of an exception.
            OnetItem tile = board != null && row >= 0 && column >= 0 && row < board.GetLength(0) && column < board.GetLength(1) ? board[row, column] : null;
            if (tile == null || !tile.GetComponent<Button>().enabled)
                return "no tile at " + row + " " + column;
            tile.GetComponent<Button>().onClick.Invoke();
        }
        else if (verb == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // A negative or tiny wait rounds to zero frames, e.g. "wait 0.02" gives
            // RoundToInt(0.4) = 0, leaving only the closing frame.
            for (int i = 0; i < Mathf.RoundToInt(seconds / Step); i++)
                EngineHost.Frame(Step);
        }
        else
        {
            return "unknown command: " + command;
        }
        // The closing frame lets a click or pick take effect before the screen is read; the
        // unknown-command and not-found replies return earlier without it.
        EngineHost.Frame(Step);
        return Screen();
    }

    /// <summary>
    /// The tiles left on the active level, by the grid cell that each stands on.
    /// </summary>
    public static OnetItem[,] Board()
    {
        HandleGameplay level = HandleGameplay.Instance;
        if (!level || !level.gameObject.activeInHierarchy)
            return null;
        GridLayoutGroup grid = level.gridLayout;
        // Preset sizes take fixed row counts from MatrixDefault and Custom takes rowItems; the
        // column count always comes from the grid's constraintCount.
        int rows = level.matrixSize == HandleGameplay.MatrixSize.Large ? MatrixDefault.LargeRow
            : level.matrixSize == HandleGameplay.MatrixSize.Medium ? MatrixDefault.MediumRow
            : level.matrixSize == HandleGameplay.MatrixSize.Small ? MatrixDefault.SmallRow : level.rowItems;
        var board = new OnetItem[rows, grid.constraintCount];
        foreach (OnetItem tile in level.onetItems)
        {
            Vector3 offset = tile.transform.position - level.transform.position;
            // Rows grow downward, so the y offset is negated; one cell pitch is cell size plus
            // spacing, e.g. cell 100 and spacing 10 with offset (220, -110) gives row 1, column 2.
            int row = Mathf.RoundToInt(-offset.y / (grid.cellSize.y + grid.spacing.y));
            int column = Mathf.RoundToInt(offset.x / (grid.cellSize.x + grid.spacing.x));
            // Tiles that round outside the grid are left out, and two tiles rounding to one cell
            // leave the later one.
            if (row >= 0 && row < rows && column >= 0 && column < grid.constraintCount)
                board[row, column] = tile;
        }
        return board;
    }

    /// <summary>
    /// The active panels and texts, the switches' icons, the volumes, the lit stars and the fills of
    /// the star bar and the combo gauge, the board (tile ID, L locked, * explosion, H playing the
    /// hint, .. empty) and the round's figures.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        screen.AppendLine("panels: " + string.Join(" ", Scenes.Panels.Where(panel => panel.activeInHierarchy).Select(panel => panel.name)));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            screen.AppendLine("text " + text.name + ": " + text.text);
        // Only buttons with a sprite-bearing Image on their own object are printed, which in the
        // built scenes means the Music and Sound switches.
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            if (button.GetComponent<Image>() is Image icon && icon.sprite)
                screen.AppendLine("icon " + button.name + ": " + icon.sprite.name);
        foreach (AudioSource music in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(source => source.isPlaying))
            screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "volume {0}: {1}", music.clip.name, music.volume));
        screen.AppendLine("volume sound: " + SoundManager.SoundVolume.ToString(CultureInfo.InvariantCulture));
        screen.AppendLine("volume listener: " + AudioListener.volume.ToString(CultureInfo.InvariantCulture));
        UI_StarsManager stars = UnityEngine.Object.FindObjectOfType<UI_StarsManager>();
        if (stars)
        {
            screen.AppendLine("lit Stars: " + stars.numberStar);
            screen.AppendLine("fill StarBar: " + stars.StarBar.localScale.x.ToString("0.0", CultureInfo.InvariantCulture));
        }
        Combo combo = UnityEngine.Object.FindObjectOfType<Combo>();
        if (combo)
            screen.AppendLine("fill " + combo.circleTimer.name + ": " + combo.circleTimer.fillAmount.ToString("0.0", CultureInfo.InvariantCulture));
        OnetItem[,] board = Board();
        for (int row = 0; board != null && row < board.GetLength(0); row++)
        {
            for (int column = 0; column < board.GetLength(1); column++)
            {
                OnetItem tile = board[row, column];
                // A cell is the ID in at least two digits plus the L, * and H flags, e.g. "07L",
                // padded to five characters so the columns line up.
                string cell = tile == null ? ".." : tile.ID.ToString("00")
                    + (tile.lockedObj.activeSelf ? "L" : "") + (tile.explosionObject.activeSelf ? "*" : "")
                    + (tile.anim.lastTrigger == "hint" ? "H" : "");
                screen.Append(cell.PadRight(5));
            }
            screen.AppendLine();
        }
        GameManager game = GameManager.Instance;
        if (game)
            screen.AppendLine(string.Format(CultureInfo.InvariantCulture,
                "{0} level {1}/{2} score {3} best {4} hints {5} swaps {6} time {7:0.0}/{8:0} combo {9} state {10}",
                game.GameMode, game.CurrentLevel, game.TotalLevel, game.Score, game.BestScore, game.HintLeft,
                game.SwapLeft, game.time, game.Timer, game.Combo, game.State));
        return screen.ToString();
    }
}
