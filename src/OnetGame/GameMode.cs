/*
 * Lists the selectable game modes: three classic difficulties and four variants.
 */
using UnityEngine;

namespace OnetGame
{
	public enum GameMode
	{
		ClassicEasy,
		ClassicMedium,
		ClassicHard,
		Gravity,
		Explosion,
		TimeChallenge,
		NoMistake
	}
}
