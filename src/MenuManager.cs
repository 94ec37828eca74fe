/*
 * Drives the menu and overlay panels. It shows or hides panel objects, passes button presses to
 * GameManager and HandleGameplay, and keeps the music and sound toggles matched to the GlobalValue
 * flags. Awake publishes the static Instance and leaves only the in-game UI panel visible. The
 * other panels stay hidden until a game event calls one of the Show methods or the I-prefixed
 * methods. Most button handlers play the click sound before acting, and Restart, Home and Next
 * also raise the Loading overlay before handing off to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour, IListener {
    /// <summary>
    /// Set in Awake, so the last menu to wake is the one other scripts reach through this
    /// reference.
    /// </summary>
    public static MenuManager Instance;
    public GameObject GUI_StartUI;
    public GameObject GUI_UI;
    public GameObject GUI_Success;
    public GameObject GUI_Pause;
    public GameObject GUI_OutOfSwap;
    public GameObject GUI_ShowRunOutOfTime;
    public GameObject GUI_CantLinkItems;
    public GameObject GUI_WIN;
    public GameObject GUI_VIDEOADS;
    public Text swapCantLinkUI;
    public Image Sound;
    public Sprite soundOff, soundOn;
    public Image Music;
    public Sprite musicOff, musicOn;
    public GameObject Loading;

    void Awake () {
        Instance = this;

        GUI_StartUI.SetActive (false);
        GUI_UI.SetActive (true);
        GUI_Success.SetActive (false);
        GUI_Pause.SetActive (false);
        GUI_OutOfSwap.SetActive (false);
        GUI_ShowRunOutOfTime.SetActive (false);
        GUI_CantLinkItems.SetActive (false);
        GUI_WIN.SetActive (false);
        GUI_VIDEOADS.SetActive (false);
        Loading.SetActive (false);
    }

    /// <summary>
    /// Matches the toggle icons to the stored flags, but only music also has its volume set here,
    /// to 1 when on and 0 when off.
    /// </summary>
    void Start () {
        if (GlobalValue.isMusic) {
            Music.sprite = musicOn;
            SoundManager.MusicVolume = 1;
        }
        else {
            Music.sprite = musicOff;
            SoundManager.MusicVolume = 0;
        }
        if (GlobalValue.isSound) {
            Sound.sprite = soundOn;
        }
        else {
            Sound.sprite = soundOff;
        }
    }

    public void FinishInit () {
        GUI_StartUI.SetActive (true);
    }

    public void WIN () {
        GUI_WIN.SetActive (true);
    }

    public void ShowCantLinkBoard () {
        GUI_CantLinkItems.SetActive (true);
        // Shows the remaining swap count; appending string.Empty turns the number into its text.
        swapCantLinkUI.text = GameManager.Instance.SwapLeft+string.Empty;
    }

    public void ShowRunOutOfSwap () {
        GUI_OutOfSwap.SetActive (true);
    }

    public void ShowRunOutOfTime () {
        GUI_ShowRunOutOfTime.SetActive (true);
    }

    public void PlayGame () {
        SoundManager.PlaySfx (SoundManager.instance.soundClick);
        GameManager.Instance.StartGame ();
    }

    public void Restart () {
        SoundManager.PlaySfx (SoundManager.instance.soundClick);
        Loading.SetActive (true);
        GameManager.Instance.Restart ();
    }

    public void Home () {
        SoundManager.PlaySfx (SoundManager.instance.soundClick);
        Loading.SetActive (true);
        GameManager.Instance.Home ();
    }

    public void Next () {
        SoundManager.PlaySfx (SoundManager.instance.soundClick);
        Loading.SetActive (true);
        GameManager.Instance.Next ();
    }

    public void Pause () {
        SoundManager.PlaySfx (SoundManager.instance.soundClick);
        GameManager.Instance.Pause ();
    }

    public void Hint () {
        // With no hint left nothing happens; else one is used to highlight a linkable pair.
        if (GameManager.Instance.HintLeft <= 0)
            return;
        SoundManager.PlaySfx (SoundManager.instance.soundClick);
        GameManager.Instance.HintLeft--;
        HandleGameplay.Instance.CheckHint ();
    }

    /// <summary>
    /// Like Hint, this does nothing once no swaps are left. Otherwise it spends one, closes the
    /// no-links panel and calls HandleGameplay.Swap.
    /// </summary>
    public void Swap () {
        if (GameManager.Instance.SwapLeft <= 0)
            return;
        SoundManager.PlaySfx (SoundManager.instance.soundClick);
        GameManager.Instance.SwapLeft--;
        GUI_CantLinkItems.SetActive (false);
        HandleGameplay.Instance.Swap ();
    }

    /// <summary>
    /// Flips the music flag and sets the icon and MusicVolume to match: 1 when turned on, 0 when
    /// turned off.
    /// </summary>
    public void TurnMusic () {
        SoundManager.PlaySfx (SoundManager.instance.soundClick);
        if (GlobalValue.isMusic) {
            GlobalValue.isMusic = false;
            Music.sprite = musicOff;
            SoundManager.MusicVolume = 0;
        }
        else {
            GlobalValue.isMusic = true;
            Music.sprite = musicOn;
            SoundManager.MusicVolume = 1;
        }
    }

    /// <summary>
    /// Same toggle for sound effects, through SoundVolume.
    /// </summary>
    public void TurnSound () {
        SoundManager.PlaySfx (SoundManager.instance.soundClick);
        if (GlobalValue.isSound) {
            GlobalValue.isSound = false;
            Sound.sprite = soundOff;
            SoundManager.SoundVolume = 0;
        }
        else {
            GlobalValue.isSound = true;
            Sound.sprite = soundOn;
            SoundManager.SoundVolume = 1;
        }
    }

    public void ShowVideoAdsPanel () {
        GUI_VIDEOADS.SetActive (true);
    }
    #region IListener implementation

    public void IPlay () {
        GUI_StartUI.SetActive (false);
    }

    public void ISuccess () {
        // Reaching or passing TotalLevel shows the win panel instead of the per-level success
        // panel; for example, level 20 of 20 shows GUI_WIN.
        if (GameManager.Instance.CurrentLevel >= GameManager.Instance.TotalLevel)
            GUI_WIN.SetActive (true);
        else
            GUI_Success.SetActive (true);
    }

    public void IPause () {
        // The branch is chosen by the current time scale. Exactly 1 pauses by freezing time and
        // muting all audio; any other value resumes, restores volume and tells GameManager.
        if (Time.timeScale == 1) {
            GUI_Pause.SetActive (true);
            Time.timeScale = 0;
            AudioListener.volume = 0;
        }
        else {
            GUI_Pause.SetActive (false);
            Time.timeScale = 1;
            GameManager.Instance.UnPause ();
            AudioListener.volume = 1;
        }
    }

    public void IUnPause () {
    }

    public void IGameOver () {
        // Game over only hides the in-game UI panel; no result panel is shown here.
        GUI_UI.SetActive (false);
    }
    #endregion

}
