using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs one round: its state, clock, score and counts. Every IListener in the scene is told when
/// the round starts, pauses, resumes, is won or is lost.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public enum GameState
    {
        Menu,
        Playing,
        Pause,
        Success,
        GameOver
    }
    public GameState State { get; set; }

    public float comboTime = 2f;
    // Shows the points of a cleared tile; it must hold a Text.
    public GameObject FloatingText;

    public int Combo { get; set; }
    public int Score { get; set; }
    public int BestScore { get; set; }
    public string GameMode { get; set; }
    public string Message { get; set; }
    public int CurrentLevel { get; set; }
    public int TotalLevel { get; set; }
    public int HintLeft { get; set; }
    public int SwapLeft { get; set; }

    // Timer is the round's length, set by HandleGameplay.IPlay; time is the seconds used so far.
    public float Timer { get; set; }
    public float time { get; set; }

    void Awake()
    {
        Instance = this;
        State = GameState.Menu;
    }

    void Update()
    {
        if (State != GameState.Playing)
            return;
        time += Time.deltaTime;
        if (time >= Timer)
        {
            MenuManager.Instance.ShowRunOutOfTime();
            GameOver();
        }
    }

    IListener[] Listeners()
    {
        return FindObjectsOfType<MonoBehaviour>().OfType<IListener>().ToArray();
    }

    public void StartGame()
    {
        State = GameState.Playing;
        time = 0;
        foreach (IListener listener in Listeners())
            listener.IPlay();
    }

    public void Pause()
    {
        State = GameState.Pause;
        foreach (IListener listener in Listeners())
            listener.IPause();
    }

    public void UnPause()
    {
        State = GameState.Playing;
        foreach (IListener listener in Listeners())
            listener.IUnPause();
    }

    /// <summary>
    /// A null text stands for the points of one cleared tile, 10 x (Combo + 1), which are added to
    /// the score.
    /// </summary>
    public void ShowFloatingText(string text, Vector3 position, Color color)
    {
        if (text == null)
        {
            int points = 10 * (Combo + 1);
            Score += points;
            text = "+" + points;
        }
        GameObject floating = Instantiate(FloatingText, position, Quaternion.identity);
        Text label = floating.GetComponent<Text>();
        label.text = text;
        label.color = color;
        Destroy(floating, 1f);
    }

    /// <summary>
    /// The callers have already reset the combo; only No Mistake loses the round.
    /// </summary>
    public void WrongLink()
    {
        if (GlobalValue.gameMode == OnetGame.GameMode.NoMistake)
        {
            MenuManager.Instance.ShowRunOutOfTime();
            GameOver();
        }
    }

    /// <summary>
    /// No pair can be linked: a swap is offered while any are left, else the round is lost.
    /// </summary>
    public void CantLink()
    {
        if (SwapLeft > 0)
        {
            MenuManager.Instance.ShowCantLinkBoard();
        }
        else
        {
            MenuManager.Instance.ShowRunOutOfSwap();
            GameOver();
        }
    }

    void GameOver()
    {
        State = GameState.GameOver;
        KeepBestScore();
        foreach (IListener listener in Listeners())
            listener.IGameOver();
    }

    void KeepBestScore()
    {
        if (Score > BestScore)
        {
            BestScore = Score;
            GlobalValue.HighScore(GameMode, Score);
        }
    }

    /// <summary>
    /// Saves the next level with the score, hints and swaps; after the last level the mode starts
    /// over at level 1. It waits a frame, as OnetItem.Correct scores the last tile after removing it.
    /// </summary>
    public void Success()
    {
        State = GameState.Success;
        StartCoroutine(SuccessCo());
    }

    IEnumerator SuccessCo()
    {
        yield return null;
        KeepBestScore();
        if (CurrentLevel >= TotalLevel)
        {
            GlobalValue.ResetMode(GameMode);
        }
        else
        {
            GlobalValue.Reach(GameMode, CurrentLevel + 1);
            GlobalValue.CurrentScore(GameMode, Score);
            GlobalValue.HINT(GameMode, HintLeft);
            GlobalValue.SWAP(GameMode, SwapLeft);
        }
        foreach (IListener listener in Listeners())
            listener.ISuccess();
    }

    public void Restart()
    {
        Load("play");
    }

    public void Next()
    {
        Load("play");
    }

    public void Home()
    {
        Load("home");
    }

    /// <summary>
    /// The buttons can be pressed on the pause panel, so time and sound are set running again.
    /// </summary>
    void Load(string scene)
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        SceneManager.LoadScene(scene);
    }
}
