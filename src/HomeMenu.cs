/*
 * Drives the home screen. Awake shows the main panel and hides the mode and loading panels, and
 * Start sets the music and sound icons from GlobalValue's flags. Button handlers toggle those
 * flags, open the configured links or start a mode. Each mode button stores its OnetGame.GameMode
 * in GlobalValue and loads the play scene asynchronously, where GameModeManager reads the mode
 * back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeMenu : MonoBehaviour
{
    public GameObject UI;
    public GameObject Classic;
    public GameObject Arcade;
    public GameObject Loading;
    public Image Sound;
    public Sprite soundOff;
    public Sprite soundOn;

    public Image Music;
    public Sprite musicOff;
    public Sprite musicOn;

    public string faceBookLink = "your facebook link";
    public string twitterLink = "your twitter link";

    public string rateGameLink = "rate link";

    void Start()
    {
        if (GlobalValue.isMusic)
        {
            this.Music.sprite = musicOn;
            // Start applies only MusicVolume. SoundVolume changes only when TurnSound runs.
            SoundManager.MusicVolume = 1;
        }
        else
        {
            this.Music.sprite = musicOff;
            SoundManager.MusicVolume = 0;
        }

        if (GlobalValue.isSound)
        {
            this.Sound.sprite = soundOn;
        }
        else
        {
            this.Sound.sprite = soundOff;
        }
    }

    public void Facebook()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        Application.OpenURL(this.faceBookLink);
    }

    public void Twitter()
    {
        Application.OpenURL(this.twitterLink);
    }

    public void RateGame()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        Application.OpenURL(this.rateGameLink);
    }

    public void TurnMusic()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        // The flags live in static fields, so a choice lasts for the session but is not written to
        // PlayerPrefs.
        if (GlobalValue.isMusic)
        {
            GlobalValue.isMusic = false;
            this.Music.sprite = musicOff;
            SoundManager.MusicVolume = 0;
        }
        else
        {
            GlobalValue.isMusic = true;
            this.Music.sprite = musicOn;
            SoundManager.MusicVolume = 1;
        }
    }

    public void TurnSound()
    {
        if (GlobalValue.isSound)
        {
            GlobalValue.isSound = false;
            this.Sound.sprite = soundOff;
            SoundManager.SoundVolume = 0;
        }
        else
        {
            GlobalValue.isSound = true;
            this.Sound.sprite = soundOn;
            SoundManager.SoundVolume = 1;
        }
        // The click plays after the new sound volume has been set.
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
    }
    void Awake()
    {
        // Awake runs before Start, so only the main panel is visible when the icons are set.
        UI.SetActive(true);
        Classic.SetActive(false);
        Arcade.SetActive(false);
        Loading.SetActive(false);
    }

    public void OpenClassicEasy()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        // GlobalValue.gameMode is static, so the choice survives the scene load in LoadPlay.
        GlobalValue.Mode(OnetGame.GameMode.ClassicEasy);
        LoadPlay();
    }

    public void OpenClassicMedium()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        GlobalValue.Mode(OnetGame.GameMode.ClassicMedium);
        LoadPlay();
    }

    public void OpenClassicHard()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        GlobalValue.Mode(OnetGame.GameMode.ClassicHard);
        LoadPlay();
    }

    public void OpenArcadeNoMistake()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        GlobalValue.Mode(OnetGame.GameMode.NoMistake);
        LoadPlay();
    }

    public void OpenArcadeExplosion()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        GlobalValue.Mode(OnetGame.GameMode.Explosion);
        LoadPlay();
    }

    public void OpenArcadeTimeChallenge()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        GlobalValue.Mode(OnetGame.GameMode.TimeChallenge);
        LoadPlay();
    }

    void LoadPlay()
    {
        Loading.SetActive(true);
        // The Loading panel is shown before the load starts. A scene named play must exist in the
        // build.
        SceneManager.LoadSceneAsync("play");
    }
}
