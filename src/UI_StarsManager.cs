/*
 * Drives a three-star progress bar from the score gained since play began. IPlay records the
 * starting score and sets the target to item count times hard. Each frame, Update eases the bar's
 * x scale toward the gained fraction, and CheckStar lights stars at 30, 65 and 98 percent. Once
 * all three stars are lit, updates stop and extra swaps are granted.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StarsManager : MonoBehaviour, IListener {

    public Image Star1, Star2, Star3;
    public Color colorDisable, colorEnable;
    public Transform StarBar;
    public float percent;
    private int offset;
    public int swapRewardIf3Stars = 1;
    [Tooltip("This value mul with the number of onet item")]
    public int hard = 15;
    public float speed = 10f;
    /// <summary>
    /// Stays int.MaxValue until IPlay sets it, so before play the target fraction is near zero.
    /// </summary>
    private int maxPoint = int.MaxValue;
    void Start()
    {
        Star3.color = Star2.color = Star1.color = colorDisable;
        StarBar.localScale = new Vector3(0f, StarBar.localScale.y, StarBar.localScale.z);
    }
    void Update()
    {
        if (is3Stars) return;

        // Example: with offset 100, score 250 and maxPoint 300, the target is 0.5, and Lerp moves
        // the scale a speed*deltaTime share of the way toward it.
        percent = Mathf.Lerp(StarBar.localScale.x,Mathf.Clamp01((GameManager.Instance.Score - offset) / (float)maxPoint),speed * Time.deltaTime);
        StarBar.localScale = new Vector3(percent, StarBar.localScale.y, StarBar.localScale.z);
        
        CheckStar();
    }
    void CheckStar()
    {
        // The threshold is 0.98 rather than 1 because Lerp may only approach its target. The swap
        // reward is added once, since Update returns early after is3Stars is set.
        if(percent >= 0.98f){
            is3Stars = true;
            GameManager.Instance.SwapLeft += swapRewardIf3Stars;
            Star3.color = Star2.color = Star1.color = colorEnable;
            Star3.transform.localScale = Star2.transform.localScale = Star1.transform.localScale = new Vector3(2f, 2f, 2f);
            numberStar = 3;
        } else if(percent >= 0.65f) {
            Star2.color = Star1.color = colorEnable;
            Star2.transform.localScale = Star1.transform.localScale = new Vector3(2f, 2f, 2f);
            numberStar = 2;
        } else if (percent >= 0.30f) {
            Star1.color = colorEnable;
            Star1.transform.localScale = new Vector3(2f, 2f, 2f);
            numberStar = 1;
        }
    }
    #region IListener

    public void IPlay()
    {
        offset = GameManager.Instance.Score;
        maxPoint = HandleGameplay.Instance.onetItems.Count * hard;
        Debug.Log(maxPoint);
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

    #endregion

    #region Properties
    public bool is3Stars { get; set; }
    public int numberStar { get; set; }
    #endregion
}
