/*
 * Activates, in the play scene, the one level object for the mode chosen on the home screen. Awake
 * first deactivates all six mode objects, then CheckMode switches on the one that matches
 * GlobalValue.gameMode. Because the selection sits in a static field, it carries over from the
 * home scene's button handlers to this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OnetGame
{
    public class GameModeManager : MonoBehaviour
    {
        public GameObject _ClassicEasy;
        public GameObject _ClassicMedium;
        public GameObject _ClassicHard;

        public GameObject ArcadeNoMistake;
        public GameObject ArcadeExplosion;
        public GameObject ArcadeTimeChallenge;

        void Awake()
        {
            // All six objects are switched off before the selection, so at most one mode object
            // stays active after Awake.
            _ClassicEasy.SetActive(false);
            _ClassicMedium.SetActive(false);
            _ClassicHard.SetActive(false);

            ArcadeNoMistake.SetActive(false);
            ArcadeExplosion.SetActive(false);
            ArcadeTimeChallenge.SetActive(false);

            CheckMode();
        }

        void CheckMode()
        {
            // Any value not listed below falls back to the classic easy object, so one mode object
            // is always activated.
            switch (GlobalValue.gameMode)
            {
                case GameMode.ClassicEasy:
                    _ClassicEasy.SetActive(true);
                    break;
                case GameMode.ClassicMedium:
                    _ClassicMedium.SetActive(true);
                    break;
                case GameMode.ClassicHard:
                    _ClassicHard.SetActive(true);
                    break;
                case GameMode.NoMistake:
                    ArcadeNoMistake.SetActive(true);
                    break;
                case GameMode.Explosion:
                    ArcadeExplosion.SetActive(true);
                    break;
                case GameMode.TimeChallenge:
                    ArcadeTimeChallenge.SetActive(true);
                    break;
                default:
                    _ClassicEasy.SetActive(true);
                    break;
            }
        }
    }
}
