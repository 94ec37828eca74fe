using UnityEngine;
using UnityEngine.UI;

public class Combo : MonoBehaviour {

	public Text combo;
	public Image circleTimer;

	private int currentCombo;
	private Animator anim;
	private float time;

	// Use this for initialization
	void Awake () 
	{
		anim = GetComponent<Animator>();	
	}
	
	void OnEnable()
	{
		currentCombo = 0;
		time = 0f;
	}

	void Start()
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		time += Time.deltaTime;

		if(GameManager.Instance)
		{
			combo.text = GameManager.Instance.Combo + string.Empty;

			if(GameManager.Instance.Combo > currentCombo)
			{
				// Restarting the clock refills the gauge on each rise.
				time = 0f;
				anim.SetTrigger("combo");
			}

			// Fraction of the combo window left, e.g. comboTime 2 and time 0.5 gives 0.75;
			// clamping keeps overtime at 0.
			float t = Mathf.Clamp01((1f - time / GameManager.Instance.comboTime));
			circleTimer.fillAmount = t;

			if(t == 0f)
			{
				GameManager.Instance.Combo = 0;
			}
			// Taken after any reset, so a combo that starts again from 0 is a rise.
			currentCombo = GameManager.Instance.Combo;
		}
	}
}
