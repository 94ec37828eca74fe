/*
 * Component holding a reward sound and a life reward count; Start does nothing.
 */
using UnityEngine;

public class UnityAds : MonoBehaviour {

	public AudioClip soundReward;
    public int liveReward = 3;

    void Start()
    {
    }
}
