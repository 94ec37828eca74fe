/*
 * Loads one mode's saved progress into the GameManager singleton, then switches on the level
 * object for the level reached so far. Score, best score and reached level come from PlayerPrefs
 * keys built from GameModeName, so two modes given the same name share one save.
 */
using UnityEngine;

public class GameMode_Classic : MonoBehaviour, IListener
{
    public HandleGameplay[] Levels;
    public string GameModeName = "Game Mode";
    public string Message = "Message of the game mode";

    public int Hint = 9;
    public int Swap = 15;

    void Start()
    {
        GameManager.Instance.BestScore = GlobalValue.HighScore(GameModeName);
        GameManager.Instance.Score = GlobalValue.CurrentScore(GameModeName);

        GameManager.Instance.GameMode = GameModeName;
        GameManager.Instance.Message = Message;

        GameManager.Instance.CurrentLevel = GlobalValue.Reach(GameModeName);
        // CheckLevel clamps its index against this count, so Levels must hold at least one
        // element.
        GameManager.Instance.TotalLevel = Levels.Length;

        // On level 1 the hint and swap counts start from the inspector values. On any later level
        // they come from the saved counts, which read as 0 if they were never written.
        GameManager.Instance.HintLeft = GlobalValue.Reach(GameModeName) == 1 ? Hint : GlobalValue.HINT(GameModeName);
        GameManager.Instance.SwapLeft = GlobalValue.Reach(GameModeName) == 1 ? Swap : GlobalValue.SWAP(GameModeName);

        CheckLevel();
    }

    void CheckLevel()
    {
        // Reach starts at 1, so level 1 maps to index 0; a stored level above the count opens the
        // last level.
        int index = Mathf.Clamp(GameManager.Instance.CurrentLevel - 1, 0, Levels.Length - 1);
        Levels[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// The listener callbacks are empty here. They exist to satisfy IListener.
    /// </summary>
    public void IPlay()
    {

    }

    public void ISuccess()
    {

    }

    public void IPause()
    {

    }

    public void IUnPause()
    {

    }

    public void IGameOver()
    {

    }
}
