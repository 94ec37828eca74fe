/*
 * Plays the click sound, then deletes every saved PlayerPrefs entry.
 */
using UnityEngine;

public class Reset : MonoBehaviour {

	public void ResetAll()
    {
        SoundManager.PlaySfx(SoundManager.instance.soundClick);
        PlayerPrefs.DeleteAll();
    }
}
