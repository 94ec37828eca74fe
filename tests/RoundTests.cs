/*
 * Checks how a round is set up from saved progress and how it ends. GlobalValue entries, keyed by
 * the mode's display name, are written before Play.Open, and the tests then read GameManager,
 * HandleGameplay and the shown panels. Clearing a board with Neighbours and Play.ClearAll leads to
 * the success or win panel and to what gets saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void ModeLoadsItsSavedProgress()
    {
        Play.Home();
        Play.Open("Classic", "ClassicEasy");
        // A fresh mode starts at level 1 with 9 hints and 15 swaps.
        Assert.Equal((1, 9, 15), (GameManager.Instance.CurrentLevel, GameManager.Instance.HintLeft, GameManager.Instance.SwapLeft));

        GlobalValue.Reach("Classic Easy", 2);
        GlobalValue.CurrentScore("Classic Easy", 150);
        GlobalValue.HighScore("Classic Easy", 300);
        GlobalValue.HINT("Classic Easy", 3);
        GlobalValue.SWAP("Classic Easy", 4);
        // Leaving through Pause and Home, then reopening, makes the mode read the values stored
        // meanwhile. Level 2 loads the Level2 object.
        Play.Do("click Pause", "click Home");
        Play.Open("Classic", "ClassicEasy");
        GameManager game = GameManager.Instance;
        Assert.Equal((2, 2, 150, 300, 3, 4), (game.CurrentLevel, game.TotalLevel, game.Score, game.BestScore, game.HintLeft, game.SwapLeft));
        Assert.Equal("Level2", HandleGameplay.Instance.name);
    }

    [Theory]
    [InlineData("ClassicEasy", 1, 24)]
    [InlineData("ClassicEasy", 2, 84)]
    [InlineData("ClassicMedium", 1, 112)]
    [InlineData("ClassicHard", 1, 144)]
    public void EachMatrixSizeIsDealtInPairsAndRevealed(string mode, int level, int cells)
    {
        Play.Home();
        // Replace turns ClassicEasy into the key "Classic Easy", which matches the display-name
        // keys used elsewhere.
        GlobalValue.Reach(mode.Replace("Classic", "Classic "), level);
        Play.Open("Classic", mode);
        var tiles = HandleGameplay.Instance.onetItems;
        Assert.Equal(cells, tiles.Count);
        Assert.All(tiles.GroupBy(tile => tile.ID), kind => Assert.Equal(0, kind.Count() % 2));
        // Every dealt tile got the showup trigger before the start panel appeared.
        Assert.All(tiles, tile => Assert.Equal("showup", tile.anim.lastTrigger));
        Assert.True(Play.Shown("GUI_StartUI"));
    }

    [Fact]
    public void StoredLevelAboveTheModeOpensTheLastLevel()
    {
        Play.Home();
        GlobalValue.Reach("Classic Easy", 5);
        Play.Open("Classic", "ClassicEasy");
        // A stored level of 5 on a mode whose last level is 2 opens Level2.
        Assert.Equal("Level2", HandleGameplay.Instance.name);
    }

    [Fact]
    public void PlayStartsTheRoundFromTheSavedScore()
    {
        Play.Home();
        GlobalValue.CurrentScore("Classic Easy", 150);
        Play.Open("Classic", "ClassicEasy");
        Play.Do("click Play", "wait 1");
        GameManager game = GameManager.Instance;
        Assert.False(Play.Shown("GUI_StartUI"));
        Assert.Equal(GameManager.GameState.Playing, game.State);
        Assert.Equal(300, game.Timer);
        // About one second after Play the clock reads 1 to 1.2 s, so it started when Play was
        // clicked.
        Assert.InRange(game.time, 1f, 1.2f);
        HandleGameplay level = HandleGameplay.Instance;
        // The board bounds are taken from the first and last dealt tiles' positions.
        Assert.True(level.minPoint == (Vector2)level.onetItems[0].transform.position);
        Assert.True(level.maxPoint == (Vector2)level.onetItems[23].transform.position);

        // 20 points over the round's baseline of 150 are far from the first star.
        Play.Neighbours();
        Play.Link(0, 0, 0, 1);
        Play.Do("wait 1");
        // One link adds 20 to the saved 150.
        Assert.Equal(170, game.Score);
        Assert.Equal(0, Object.FindObjectOfType<UI_StarsManager>().numberStar);
    }

    [Fact]
    public void StarsFillWithTheScoreAndThreeStarsAddASwapOnce()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        Play.Neighbours();
        Play.Link(0, 0, 0, 1);
        Play.Link(0, 2, 0, 3);
        Play.Link(0, 4, 0, 5);
        Play.Do("wait 1");
        var stars = Object.FindObjectOfType<UI_StarsManager>();
        // Three quick links take the score from 0 to 120, which earns the first star.
        Assert.Equal(120, GameManager.Instance.Score);
        Assert.Equal(1, stars.numberStar);
        Play.ClearAll();
        Play.Do("wait 2");
        Assert.Equal(3, stars.numberStar);
        // Three stars add one swap, 15 to 16, and the extra wait does not add another.
        Assert.Equal(16, GameManager.Instance.SwapLeft);
    }

    [Fact]
    public void ClearingTheBoardSavesTheNextLevel()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        Play.Neighbours();
        // Clearing level 1 saves level 2 and copies the score, best score, hints and swaps into
        // GlobalValue.
        Play.ClearAll();
        GameManager game = GameManager.Instance;
        Assert.Equal(GameManager.GameState.Success, game.State);
        Assert.True(Play.Shown("GUI_Success"));
        Assert.Equal(2, GlobalValue.Reach("Classic Easy"));
        Assert.Equal(game.Score, GlobalValue.CurrentScore("Classic Easy"));
        Assert.Equal(game.Score, GlobalValue.HighScore("Classic Easy"));
        Assert.Equal(game.HintLeft, GlobalValue.HINT("Classic Easy"));
        Assert.Equal(game.SwapLeft, GlobalValue.SWAP("Classic Easy"));
    }

    [Fact]
    public void ClearingTheLastLevelWinsAndStartsTheModeOver()
    {
        Play.Home();
        GlobalValue.Reach("Classic Easy", 2);
        GlobalValue.CurrentScore("Classic Easy", 150);
        Play.Start("Classic", "ClassicEasy");
        Play.Neighbours();
        Play.ClearAll();
        Assert.True(Play.Shown("GUI_WIN"));
        Assert.False(Play.Shown("GUI_Success"));
        Assert.Equal(1, GlobalValue.Reach("Classic Easy"));
        // Level 2 is the last, so clearing it shows GUI_WIN instead of GUI_Success and resets
        // saved progress to level 1 with score 0.
        Assert.Equal(0, GlobalValue.CurrentScore("Classic Easy"));
    }

    [Fact]
    public void NextRestartAndHomeLoadTheirScenes()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        Play.Neighbours();
        Play.ClearAll();
        // Next loads Level2. Restart keeps Level2 but returns to the Menu state with timeScale 1.
        Play.Do("click Next", "wait 0.2");
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.Equal("Level2", HandleGameplay.Instance.name);

        Play.Do("click Pause", "click Restart", "wait 0.2");
        Assert.Equal(GameManager.GameState.Menu, GameManager.Instance.State);
        Assert.Equal("Level2", HandleGameplay.Instance.name);
        Assert.Equal(1, Time.timeScale);

        // Home removes GameManager, shows the home UI and restores the listener volume.
        Play.Do("click Pause", "click Home");
        Assert.False(GameManager.Instance);
        Assert.True(Play.Shown("UI"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void PauseStopsTimeAndSoundUntilResumed()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        Play.Do("click Pause");
        float time = GameManager.Instance.time;
        Assert.True(Play.Shown("GUI_Pause"));
        // Pause zeroes timeScale and the listener volume, so the round clock does not move during
        // the 2 s wait.
        Assert.Equal((0f, 0f, GameManager.GameState.Pause), (Time.timeScale, AudioListener.volume, GameManager.Instance.State));
        Play.Do("wait 2");
        Assert.Equal(time, GameManager.Instance.time);

        Play.Do("click Resume", "wait 1");
        Assert.False(Play.Shown("GUI_Pause"));
        // Resume puts both back to 1, and the clock runs again.
        Assert.Equal((1f, 1f, GameManager.GameState.Playing), (Time.timeScale, AudioListener.volume, GameManager.Instance.State));
        Assert.True(GameManager.Instance.time > time);
    }

    [Fact]
    public void VideoAdsPanelShows()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        // The VideoAds button only opens its panel.
        Play.Do("click VideoAds");
        Assert.True(Play.Shown("GUI_VIDEOADS"));
    }
}
