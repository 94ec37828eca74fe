/*
 * Plays links on the board and checks clearing, scoring, combos, hints, swaps and round endings.
 * Each test opens a mode, rewrites tile kinds with Play.Distinct, Neighbours, DeadEnd or Kind,
 * then picks cells as [row, column] on a six-column grid and reads HandleGameplay and GameManager.
 * Level is a property, so each read gets whatever HandleGameplay.Instance currently is.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LinkTests
{
    static HandleGameplay Level => HandleGameplay.Instance;

    [Fact]
    public void EqualTilesLinkedAreClearedAndScored()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        // Distinct gives every tile its own kind, so only the tiles rewritten by Kind can pair.
        Play.Distinct();
        Play.Kind(0, 0, 1);
        Play.Kind(0, 1, 1);
        Play.Link(0, 0, 0, 1);
        Assert.Null(Play.At(0, 0));
        Assert.Null(Play.At(0, 1));
        // A straight link is drawn through two points. The expected score is 20 with combo 1,
        // while the floating text shows +10.
        Assert.Equal(2, Level.Points.Count);
        Assert.Equal((20, 1), (GameManager.Instance.Score, GameManager.Instance.Combo));
        Assert.Contains("text FloatingText: +10", Play.Screen);

        // Row 1 still holds distinct kinds, so this wrong pair stays on the board and the combo
        // drops to 0.
        Play.Link(1, 0, 1, 1);
        Assert.NotNull(Play.At(1, 0));
        Assert.Equal(0, GameManager.Instance.Combo);
        Play.Kind(1, 0, 2);
        Play.Kind(1, 1, 2);
        Play.Link(1, 0, 1, 1);
        // The kind-2 link just cleared. Picking one cell twice then leaves the tile and resets the
        // combo, and the round keeps playing.
        Play.Link(2, 0, 2, 0);
        Assert.NotNull(Play.At(2, 0));
        Assert.Equal(0, GameManager.Instance.Combo);
        Assert.Equal(GameManager.GameState.Playing, GameManager.Instance.State);
    }

    [Fact]
    public void PathsOfTwoAndThreeLinesAroundTheEdgeLinkAndABlockedPathDoesNot()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        Play.Distinct();
        Play.Kind(0, 0, 1);
        Play.Kind(0, 5, 1);
        // Row 0's ends have four tiles between them, so the path leaves the board, runs along the
        // edge and comes back: three lines through four points.
        Play.Link(0, 0, 0, 5);
        Assert.Equal((3, 4), (Level.numberLine, Level.Points.Count));
        Assert.Null(Play.At(0, 5));

        Play.Kind(0, 1, 2);
        Play.Kind(1, 0, 2);
        // With (0,0) cleared, (0,1) reaches (1,0) by one turn through that empty corner: two lines
        // and three points.
        Play.Link(0, 1, 1, 0);
        Assert.Equal((2, 3), (Level.numberLine, Level.Points.Count));
        Assert.Null(Play.At(1, 0));

        Play.Kind(1, 5, 3);
        Play.Kind(3, 5, 3);
        // (2,5) sits between the pair, so the link steps outside the right edge and back in, using
        // three lines.
        Play.Link(1, 5, 3, 5);
        Assert.Equal(3, Level.numberLine);
        Assert.Null(Play.At(3, 5));

        Play.Kind(1, 2, 4);
        Play.Kind(2, 3, 4);
        // These diagonal neighbours have both corner cells, (1,3) and (2,2), still occupied, and
        // no other free route is expected, so nothing is cleared.
        Play.Link(1, 2, 2, 3);
        Assert.NotNull(Play.At(1, 2));
        Assert.NotNull(Play.At(2, 3));
    }

    [Fact]
    public void ComboGaugeRefillsOnEachRiseAndEmptiesAfterComboTime()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        // Neighbours pairs cells (0,0)-(0,1), (0,2)-(0,3) and so on, so each link below is a
        // one-line match.
        Play.Neighbours();
        Play.Link(0, 0, 0, 1);
        Play.Do("wait 1");
        Play.Link(0, 2, 0, 3);
        var gauge = Object.FindObjectOfType<Combo>();
        Assert.Equal("2", gauge.combo.text);
        Assert.True(gauge.circleTimer.fillAmount > 0.9f);
        Assert.Equal("combo", gauge.GetComponent<Animator>().lastTrigger);
        Play.Do("wait 1");
        // One second after the second link, the gauge is expected near half full. By 2.2 s the
        // combo has lapsed to 0.
        Assert.InRange(gauge.circleTimer.fillAmount, 0.4f, 0.6f);
        Play.Do("wait 1.2");
        Assert.Equal(0, GameManager.Instance.Combo);

        Play.Link(0, 4, 0, 5);
        Play.Do("wait 1");
        Assert.Equal(1, GameManager.Instance.Combo);
        // Picking one tile twice resets the combo, as in the first link test. The next link
        // therefore starts it again at 1 and refills the gauge.
        Play.Do("pick 2 0", "pick 2 0");
        Play.Link(1, 0, 1, 1);
        Assert.Equal(1, GameManager.Instance.Combo);
        Assert.True(gauge.circleTimer.fillAmount > 0.9f);
    }

    [Fact]
    public void HintButtonUsesAHintToShowALinkablePair()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        // One hint is spent from the 9 a fresh level holds, and two tiles of one kind are marked.
        Play.Do("click Hint");
        Assert.Equal(8, GameManager.Instance.HintLeft);
        OnetItem first = Level.hint1, second = Level.hint2;
        Assert.Equal(first.ID, second.ID);
        Assert.Contains("H", Play.Screen);
        // The hint mark is expected to survive a pause and resume.
        Play.Do("click Pause", "click Resume");
        Assert.Equal("hint", first.anim.lastTrigger);
        int count = Level.onetItems.Count;
        var board = Game.Board();
        // Classic Easy level 1 has 24 tiles on a 4×6 board, so flat index i maps to row i / 6 and
        // column i % 6. This finds the hinted cells in row-major order.
        var cells = Enumerable.Range(0, board.Length).Where(i => board[i / 6, i % 6] == first || board[i / 6, i % 6] == second).ToArray();
        Play.Link(cells[0] / 6, cells[0] % 6, cells[1] / 6, cells[1] % 6);
        Assert.Equal(count - 2, Level.onetItems.Count);

        // With no hints left, the button neither goes below 0 nor marks a pair.
        GameManager.Instance.HintLeft = 0;
        Level.hint1 = Level.hint2 = null;
        Play.Do("click Hint");
        Assert.Equal(0, GameManager.Instance.HintLeft);
        Assert.Null(Level.hint1);
    }

    [Fact]
    public void IdleAfterAClearShowsAHint()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        Play.Neighbours();
        Play.Link(0, 0, 0, 1);
        // No hint appears 9 s after the clear, but one does by 10.2 s. This idle hint costs
        // nothing, so HintLeft stays 9.
        Play.Do("wait 9");
        Assert.Null(Level.hint1);
        Play.Do("wait 1.2");
        Assert.NotNull(Level.hint1);
        Assert.Equal(9, GameManager.Instance.HintLeft);
    }

    [Fact]
    public void SwapButtonReshufflesUntilAPairCanBeLinked()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        // DeadEnd pairs each tile with its mirror through the centre, which no path can link on
        // this full board.
        Play.DeadEnd();
        Assert.False(Play.Linkable());
        Play.Do("click Swap");
        Assert.Equal(14, GameManager.Instance.SwapLeft);
        Assert.True(Play.Linkable());
        // DeadEnd on 24 tiles gives kind min(i, 23 − i), so kinds 0 to 11 appear twice each.
        // Matching the sorted IDs shows the swap only moved tiles.
        Assert.Equal(Enumerable.Range(0, 12).SelectMany(id => new[] { id, id }), Level.onetItems.Select(tile => tile.ID).OrderBy(id => id));

        GameManager.Instance.SwapLeft = 0;
        Play.DeadEnd();
        Play.Do("click Swap");
        // With 0 swaps, the click changes nothing and the board stays dead.
        Assert.False(Play.Linkable());

        GameManager.Instance.SwapLeft = 1;
        Play.Distinct();
        // Distinct has no pair at all. The test only expects the last swap to be spent and the
        // count to stop at 0.
        Play.Do("click Swap");
        Assert.Equal(0, GameManager.Instance.SwapLeft);
    }

    [Fact]
    public void ADealWithNoPairIsSwappedFree()
    {
        Play.Home();
        // The mode is opened without clicking Play, and the deal is rewritten as a dead end. The
        // test expects a reshuffle that leaves all 15 swaps.
        Play.Do("click Classic", "click ClassicEasy", "wait 0.7");
        Play.DeadEnd();
        Play.Do("wait 1");
        Assert.True(Play.Linkable());
        Assert.Equal(15, GameManager.Instance.SwapLeft);
    }

    [Fact]
    public void DeadEndOffersTheSwapsLeftThenLosesWithNone()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        Play.DeadEnd();
        // CheckAvailableItems runs the dead-end check at once instead of waiting for a link.
        Level.CheckAvailableItems();
        Play.Do("wait 1");
        Assert.True(Play.Shown("GUI_CantLinkItems"));
        Assert.Contains("text SwapsLeft: 15", Play.Screen);
        Play.Do("click Swap");
        Assert.False(Play.Shown("GUI_CantLinkItems"));
        Assert.Equal(14, GameManager.Instance.SwapLeft);

        GameManager.Instance.SwapLeft = 0;
        // A dead end with no swaps left shows the out-of-swap panel, hides the game UI and ends
        // the round.
        Play.DeadEnd();
        Level.CheckAvailableItems();
        Play.Do("wait 1");
        Assert.True(Play.Shown("GUI_OutOfSwap"));
        Assert.False(Play.Shown("GUI_UI"));
        Assert.Equal(GameManager.GameState.GameOver, GameManager.Instance.State);
    }

    [Fact]
    public void APairLinkedOnlyPastTheFirstTurnIsNoDeadEnd()
    {
        Play.Home();
        Play.Start("Classic", "ClassicEasy");
        Play.Distinct();
        Play.Kind(0, 0, 1);
        Play.Kind(1, 0, 1);
        Play.Link(0, 0, 1, 0);
        Play.Kind(1, 1, 2);
        Play.Kind(1, 2, 2);
        Play.Link(1, 1, 1, 2);
        Play.Kind(0, 3, 3);
        Play.Kind(0, 4, 3);
        Play.Link(0, 3, 0, 4);
        Play.Kind(2, 0, 4);
        // The one free route for this pair runs from (2,0) up through the cleared (1,0) and (0,0)
        // past the top edge, across, and down through (0,4) to (1,4). The check must not report a
        // dead end, and the link must clear.
        Play.Kind(1, 4, 4);
        Play.Do("wait 1");
        Assert.False(Play.Shown("GUI_CantLinkItems"));
        Play.Link(2, 0, 1, 4);
        Assert.Null(Play.At(1, 4));
    }

    [Fact]
    public void RoundIsLostWhenTimeRunsOut()
    {
        Play.Home();
        Play.Start("Arcade", "TimeChallenge");
        Assert.Equal(20, GameManager.Instance.Timer);
        // The 20 s clock is still running at 19.5 s; the extra 0.5 s ends the round with the
        // run-out panel.
        Play.Do("wait 19.5");
        Assert.Equal(GameManager.GameState.Playing, GameManager.Instance.State);
        Play.Do("wait 0.5");
        Assert.True(Play.Shown("GUI_ShowRunOutOfTime"));
        Assert.Equal(GameManager.GameState.GameOver, GameManager.Instance.State);
    }

    [Fact]
    public void TimeChallengeClearSetsTheClockBack()
    {
        Play.Home();
        Play.Start("Arcade", "TimeChallenge");
        Play.Neighbours();
        // After 15 of the 20 s, a clear puts time back under 0.2, so another 15 s stays inside the
        // limit.
        Play.Do("wait 15");
        Play.Link(0, 0, 0, 1);
        Assert.True(GameManager.Instance.time < 0.2f);
        Play.Do("wait 15");
        Assert.Equal(GameManager.GameState.Playing, GameManager.Instance.State);
    }

    [Fact]
    public void NoMistakeLosesOnAWrongLinkAndKeepsTheBestScore()
    {
        Play.Home();
        Play.Start("Arcade", "NoMistake");
        Play.Distinct();
        Play.Kind(0, 0, 1);
        Play.Kind(0, 1, 1);
        Play.Link(0, 0, 0, 1);
        Assert.Equal(GameManager.GameState.Playing, GameManager.Instance.State);
        // One correct link keeps play going. A wrong one ends a No Mistake round, and the 20
        // points already scored are saved as the best.
        Play.Link(1, 0, 1, 1);
        Assert.True(Play.Shown("GUI_ShowRunOutOfTime"));
        Assert.Equal(GameManager.GameState.GameOver, GameManager.Instance.State);
        Assert.Equal(20, GlobalValue.HighScore("No Mistake"));
    }

    [Fact]
    public void LockedTileUnlocksOnItsFirstMatchAndAnExplosionClearsItsKind()
    {
        Play.Home();
        Play.Start("Arcade", "Explosion");
        // Explosion mode deals every kind an even number of times.
        Assert.All(Level.onetItems.GroupBy(tile => tile.ID), kind => Assert.Equal(0, kind.Count() % 2));
        Play.Distinct();
        Play.Kind(0, 0, 1, locked: true);
        Play.Kind(0, 1, 1);
        Play.Kind(1, 0, 1);
        // Linking the locked tile clears only its partner and unlocks it, so the second link
        // clears it.
        Play.Link(0, 0, 0, 1);
        Assert.Null(Play.At(0, 1));
        Assert.False(Play.At(0, 0).lockedObj.activeSelf);
        Play.Link(0, 0, 1, 0);
        Assert.Null(Play.At(0, 0));

        Play.Kind(2, 0, 2, explosion: true);
        Play.Kind(2, 1, 2);
        Play.Kind(3, 3, 2);
        Play.Kind(3, 5, 2);
        Play.Link(2, 0, 2, 1);
        Assert.Null(Play.At(3, 3));
        Assert.Null(Play.At(3, 5));
        // The kind-2 explosion link also removes (3,3) and (3,5). 24 tiles less 1, 2 and 4 leaves
        // 17.
        Assert.Equal(17, Level.onetItems.Count);
    }

    [Fact]
    public void AnExplosionTilePickedFirstScoresEachTileOfItsKindOnce()
    {
        Play.Home();
        Play.Start("Arcade", "Explosion");
        Play.Distinct();
        Play.Kind(0, 0, 1, explosion: true);
        Play.Kind(0, 1, 1);
        Play.Kind(2, 2, 1);
        Play.Kind(3, 4, 1);
        Play.Link(0, 0, 0, 1);
        // The short wait lets the explosion finish clearing the far tiles.
        Play.Do("wait 0.1");
        Assert.Null(Play.At(2, 2));
        Assert.Null(Play.At(3, 4));
        // The expected total adds one amount for each of the four kind-1 tiles, so none is scored
        // twice.
        Assert.Equal(10 + 10 + 20 + 20, GameManager.Instance.Score);
    }

    [Fact]
    public void TilesSlideTowardTheLevelsGravity()
    {
        Play.Home();
        Play.Start("Arcade", "TimeChallenge");
        Play.Neighbours();
        int below = Play.At(2, 0).ID, bottom = Play.At(3, 0).ID;
        Play.Link(1, 0, 1, 1);
        // Clearing (1,0) slides the tiles from rows 2 and 3 up one row each, leaving the bottom
        // cell empty.
        Play.Do("wait 0.5");
        Assert.Equal(below, Play.At(1, 0).ID);
        Assert.Equal(bottom, Play.At(2, 0).ID);
        Assert.Null(Play.At(3, 0));
    }
}
