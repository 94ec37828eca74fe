/*
 * Animates a loading label by cycling through LOADING with zero to three dots, each shown for time
 * seconds. At the end the coroutine starts a new copy of itself, so the cycle repeats until the
 * object is disabled or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Text text;
    public float time = 0.25f;

	void Start()
	{
        StartCoroutine(LoadingCo());
	}

    IEnumerator LoadingCo()
    {
        text.text = "LOADING";
        yield return new WaitForSeconds(time);

        text.text = "LOADING.";
        yield return new WaitForSeconds(time);

        text.text = "LOADING..";
        yield return new WaitForSeconds(time);

        text.text = "LOADING...";
        yield return new WaitForSeconds(time);
        StartCoroutine(LoadingCo());
    }
}
