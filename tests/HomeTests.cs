/*
 * Drives the home scene through Play commands and checks where each choice lands. Each test starts
 * with Play.Home and then reads GlobalValue, GameManager, the audio sources or Play.Screen. A
 * chosen mode is set at once, but the game scene and its GameManager appear only after the loading
 * wait.
 */
using System;
using System.IO;
using System.Linq;
using OnetGame;
using UnityEngine;
using Xunit;

public class HomeTests
{
    [Theory]
    [InlineData("Classic", "ClassicEasy", GameMode.ClassicEasy, "Classic Easy")]
    [InlineData("Classic", "ClassicMedium", GameMode.ClassicMedium, "Classic Medium")]
    [InlineData("Classic", "ClassicHard", GameMode.ClassicHard, "Classic Hard")]
    [InlineData("Arcade", "NoMistake", GameMode.NoMistake, "No Mistake")]
    [InlineData("Arcade", "Explosion", GameMode.Explosion, "Explosion")]
    [InlineData("Arcade", "TimeChallenge", GameMode.TimeChallenge, "Time Challenge")]
    public void ChoosingAModeLoadsOnlyThatMode(string menu, string button, GameMode mode, string name)
    {
        Play.Home();
        Play.Do("click " + menu, "click " + button);
        Assert.Equal(mode, GlobalValue.gameMode);
        // Straight after the click, the Loading panel is up and no GameManager exists yet, so the
        // Unity object's bool conversion gives false.
        Assert.True(Play.Shown("Loading"));
        Assert.False(GameManager.Instance);

        Play.Do("wait 0.6");
        // Assert.Single fails if the scene holds a second mode object. So this checks for exactly
        // one GameMode_Classic, arcade modes included, named with the label from the InlineData
        // row.
        Assert.Equal(name, Assert.Single(UnityEngine.Object.FindObjectsOfType<GameMode_Classic>()).GameModeName);
        Assert.Equal(name, GameManager.Instance.GameMode);
    }

    [Fact]
    public void MusicAndSoundSwitchesMuteAcrossScenes()
    {
        Play.Home();
        // The last click only supplies a fresh one-shot click sound, so its recorded volume shows
        // whether the sound switch took effect.
        Play.Do("click Music", "click Sound", "click Facebook");
        Assert.Equal(0, SoundManager.MusicVolume);
        // Muted music is expected to keep looping at volume 0 rather than stop.
        Assert.True(Music().isPlaying);
        Assert.Equal(0, Music().volume);
        Assert.Equal("click", Effects().lastOneShot.name);
        Assert.Equal(0, Effects().lastOneShotVolume);
        Assert.Equal("musicOff", UnityEngine.Object.FindObjectOfType<HomeMenu>().Music.sprite.name);
        Assert.Contains("icon Music: musicOff\nicon Sound: soundOff\nvolume music: 0\nvolume sound: 0\n", Play.Screen.Replace("\r", ""));

        Play.Open("Classic", "ClassicEasy");
        Assert.Equal(0, Music().volume);
        Assert.Equal("soundOff", MenuManager.Instance.Sound.sprite.name);
        Play.Do("click Sound", "click Music", "click Play", "pick 0 0");
        Assert.Equal(1, Music().volume);
        Assert.Equal("soundOn", MenuManager.Instance.Sound.sprite.name);
        Assert.Equal("pick", Effects().lastOneShot.name);
        Assert.Equal(1, Effects().lastOneShotVolume);
        Assert.Contains("icon Sound: soundOn\nvolume music: 1\nvolume sound: 1\nvolume listener: 1\n", Play.Screen.Replace("\r", ""));
    }

    /// <summary>
    /// The music source is the one looping AudioSource and the effects source is the one
    /// non-looping source; Single throws if a scene holds two of either.
    /// </summary>
    static AudioSource Music() => UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(source => source.loop);

    static AudioSource Effects() => UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(source => !source.loop);

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Play.Home();
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // OpenURL reports to the console, so output is captured here, and the finally block
        // restores it even if a click throws.
        Console.SetOut(output);
        try
        {
            Play.Do("click Facebook", "click Twitter", "click Rate");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("OpenURL: your facebook link", output.ToString());
        Assert.Contains("OpenURL: your twitter link", output.ToString());
        Assert.Contains("OpenURL: rate link", output.ToString());
    }

    [Fact]
    public void ResetWipesSavedProgress()
    {
        Play.Home();
        // Progress is seeded so the reset has something to undo. Afterwards Reach reads back level
        // 1 and HighScore reads back 0.
        GlobalValue.Reach("Classic Easy", 3);
        GlobalValue.HighScore("Explosion", 500);
        Play.Do("click Reset");
        Assert.Equal(1, GlobalValue.Reach("Classic Easy"));
        Assert.Equal(0, GlobalValue.HighScore("Explosion"));
    }

    [Fact]
    public void LoadingTextCycles()
    {
        Play.Home();
        Assert.Contains("text LoadingText: LOADING\n", Play.Do("click Classic", "click ClassicEasy").Replace("\r", ""));
        Play.Do("wait 0.6");
        // The panel is switched on again after the scene load so its Loading component runs the
        // text cycle.
        MenuManager.Instance.Loading.SetActive(true);
        var seen = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 12; i++)
        {
            Play.Do("wait 0.05");
            string text = MenuManager.Instance.Loading.GetComponent<Loading>().text.text;
            // Only changes are kept, so the list holds each distinct frame in order. Twelve waits
            // of 0.05 s span 0.6 s, long enough for the dots to wrap back to LOADING.
            if (seen.Count == 0 || seen[seen.Count - 1] != text)
                seen.Add(text);
        }
        Assert.Equal(new[] { "LOADING", "LOADING.", "LOADING..", "LOADING...", "LOADING" }, seen.Take(5));
    }
}
