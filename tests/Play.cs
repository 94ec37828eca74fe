using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes by the commands a player types; tiles are addressed by board cell.
/// </summary>
static class Play
{
    public static string Screen = "";

    /// <summary>
    /// A fresh start on the home scene with nothing saved, sound and music on.
    /// </summary>
    public static void Home()
    {
        Console.SetError(TextWriter.Null);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        GlobalValue.isMusic = GlobalValue.isSound = true;
        SoundManager.SoundVolume = 1;
        SoundManager.MusicVolume = 1;
        Game.Start(7);
    }

    public static string Do(params string[] commands)
    {
        foreach (string command in commands)
            Screen = Game.Run(command);
        return Screen;
    }

    /// <summary>
    /// Opens a mode from its home menu and waits until the board is revealed.
    /// </summary>
    public static void Open(string menu, string mode)
    {
        Do("click " + menu, "click " + mode, "wait 0.6");
        for (int i = 0; i < 100 && !Shown("GUI_StartUI"); i++)
            Do("wait 0.2");
    }

    public static void Start(string menu, string mode)
    {
        Open(menu, mode);
        Do("click Play");
    }

    public static bool Shown(string panel)
    {
        return Scenes.Panels.Any(p => p.activeInHierarchy && p.name == panel);
    }

    public static OnetItem At(int row, int column)
    {
        return Game.Board()[row, column];
    }

    public static void Kind(int row, int column, int id, bool locked = false, bool explosion = false)
    {
        OnetItem tile = At(row, column);
        tile.Init(tile.spriteX, id, locked, explosion);
    }

    static void Lay(Func<int, int, int> kind)
    {
        var tiles = HandleGameplay.Instance.onetItems;
        for (int i = 0; i < tiles.Count; i++)
            tiles[i].Init(tiles[i].spriteX, kind(i, tiles.Count), false, false);
    }

    /// <summary>
    /// A kind for every tile: no pair at all.
    /// </summary>
    public static void Distinct() => Lay((i, n) => 100 + i);

    /// <summary>
    /// Each two neighbours in a row share a kind: every pair is a one-line link.
    /// </summary>
    public static void Neighbours() => Lay((i, n) => i / 2);

    /// <summary>
    /// Each tile pairs with its mirror through the board's centre: on a full board of even rows no
    /// pair can be linked.
    /// </summary>
    public static void DeadEnd() => Lay((i, n) => Math.Min(i, n - 1 - i));

    public static bool Linkable()
    {
        return HandleGameplay.Instance.onetItems.Any(tile => tile.CheckHint(false));
    }

    public static void Link(int row1, int column1, int row2, int column2)
    {
        Do("pick " + row1 + " " + column1, "pick " + row2 + " " + column2);
    }

    public static void ClearAll()
    {
        OnetItem[,] board = Game.Board();
        for (int row = 0; row < board.GetLength(0); row++)
            for (int column = 0; column < board.GetLength(1); column += 2)
                Link(row, column, row, column + 1);
    }
}
