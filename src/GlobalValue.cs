/*
 * Static store for settings and per-mode progress. The chosen mode and the sound and music flags
 * live only in static fields for the running session. Reached level, scores, hint and swap counts
 * and the video-ad flag go to PlayerPrefs, under keys made of a mode name plus a fixed suffix.
 * Each stored value has a getter overload and a setter overload with the same name.
 */
using OnetGame;
using UnityEngine;

public class GlobalValue : MonoBehaviour
{
    /// <summary>
    /// The key is built from GameManager.Instance.GameMode, so this needs the GameManager singleton
    /// and always refers to the mode that is current.
    /// </summary>
    public static bool isWatchVideoAds
    {
        get
        {
            return PlayerPrefs.GetInt(GameManager.Instance.GameMode + "isWatchVideoAds", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(GameManager.Instance.GameMode + "isWatchVideoAds", value ? 1 : 0);
        }
    }
    public static GameMode gameMode;

    public static bool isSound = true;
    public static bool isMusic = true;

    public static string ModeName = "Mode";

    public static void Mode(GameMode mode)
    {
        gameMode = mode;
    }

    public static int Reach(string name)
    {
        // Defaults to 1, so a mode that was never played starts at level 1.
        return PlayerPrefs.GetInt(name + "Reach", 1);
    }
    public static void Reach(string name, int level)
    {
        // Setting level 1 also clears the video-ad flag, which is keyed by GameManager's current
        // mode rather than by name.
        if (level == 1)
        {
            isWatchVideoAds = false;
        }
        PlayerPrefs.SetInt(name + "Reach", level);
    }

    ///SCORE CONTROLLER
    public static int HighScore(string name)
    {
        return PlayerPrefs.GetInt(name + "HighScore", 0);
    }
    public static void HighScore(string name, int score)
    {
        PlayerPrefs.SetInt(name + "HighScore", score);
    }

    public static int CurrentScore(string name)
    {
        return PlayerPrefs.GetInt(name + "CurrentScore", 0);
    }
    public static void CurrentScore(string name, int score)
    {
        PlayerPrefs.SetInt(name + "CurrentScore", score);
    }

    /// <summary>
    /// Restarts a mode at level 1 with score 0. The high score and the hint and swap counts stay
    /// stored.
    /// </summary>
    public static void ResetMode(string name)
    {
        Reach(name, 1);
        CurrentScore(name, 0);
    }

    ///Swap CONTROLLER
    public static int SWAP(string name)
    {
        // Unset counts read as 0. GameMode_Classic ignores them on level 1 and uses its own start
        // values instead.
        return PlayerPrefs.GetInt(name + "SWAP", 0);
    }
    public static void SWAP(string name, int swap)
    {
        PlayerPrefs.SetInt(name + "SWAP", swap);
    }

    ///HINT CONTROLLER
    public static int HINT(string name)
    {
        return PlayerPrefs.GetInt(name + "HINT", 0);
    }
    public static void HINT(string name, int hint)
    {
        PlayerPrefs.SetInt(name + "HINT", hint);
    }
}
