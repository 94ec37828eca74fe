/*
 * Represents one tile on the matching board and decides whether two clicked tiles with the same ID
 * can be joined by at most three straight segments through free cells. Pick keeps the first click
 * in HandleGameplay.startItem and, on the second click, runs CheckCollide. CheckCollide tries
 * directions from this tile, and CheckLine1, CheckLine2 and CheckLine3 each use 2D raycasts to
 * extend the path by one segment, saving the corners in point1 and point2. On success,
 * Correct(int) hands the path to HandleGameplay and resolves both tiles; on failure, both are
 * unpicked and GameManager records a wrong link. Called through CheckHint, the same search stops
 * at any reachable same-ID tile and can highlight it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnetItem : MonoBehaviour, IListener {


    /// <summary>
    /// Fetched in Awake, so animation triggers work even before Start has run.
    /// </summary>
    public Animator anim { get; set; }
    [HideInInspector]
    public int ID;
    [HideInInspector]
    public Sprite spriteX;

    public Image itemImage;
    public Image imageBox;
    public Sprite normalSprite;
    public Sprite pickedSprite;
    public GameObject pickedEffect;
    public GameObject correctEffect;
    public GameObject explosionObject;
    public GameObject lockedObj;
    public GameObject UnlockFX;

    /// <summary>
    /// Free cells along the first segment from this tile, filled by CheckLine1 and walked by
    /// CheckLine2 as candidate first corners.
    /// </summary>
    List<Vector2> Line1;
    /// <summary>
    /// Free cells along the second segment from the current first corner, filled by CheckLine2 and
    /// walked by CheckLine3 as candidate second corners.
    /// </summary>
    List<Vector2> Line2;
    /// <summary>
    /// Free-cell counts along the first and second segment, recomputed for every ray cast.
    /// </summary>
    int pointLine1, pointLine2;
    float distance2items;
    /// <summary>
    /// Corners of the path currently being tried; Correct(int) reads them, so they hold the corners
    /// of the path that succeeded.
    /// </summary>
    Vector2 point1, point2;
    // Use this for initialization
    void Awake () {
        anim = GetComponent<Animator> ();
    }

    /// <summary>
    /// The path lists are created here, so no link or hint search may run on this tile before
    /// Start.
    /// </summary>
    void Start () {
        Line1 = new List<Vector2> ();
        Line2 = new List<Vector2> ();

        imageBox.sprite = normalSprite;
        pickedEffect.SetActive (false);
        correctEffect.SetActive (false);
    }

    /// <summary>
    /// Sets the face, the match ID and the lock and explosion markers. A locked tile needs one
    /// extra successful match before it is removed (see Correct(bool)).
    /// </summary>
    public void Init (Sprite sprite, int id,bool isLocked, bool isExplosion) {
        itemImage.sprite = sprite;
        ID = id;
        spriteX = sprite;
        lockedObj.SetActive(isLocked);
        explosionObject.SetActive(isExplosion);
    }

    public void ShowUp () {
        anim.SetTrigger ("showup");
    }

    /// <summary>
    /// Also clears the picked flag, so the tile drops back to its idle look after a hint or an
    /// unlock.
    /// </summary>
    public void ResetAnim () {
        anim.SetTrigger ("reset");
        anim.SetBool ("ispicked", false);
    }

    /// <summary>
    /// A first click stores this tile as the pending start. A second click either cancels the
    /// selection (same tile or different ID) or runs the link search, and every second click leaves
    /// no pending start.
    /// </summary>
    public void Pick () {
        if (HandleGameplay.Instance.startItem == null) {
            //set start
            HandleGameplay.Instance.startItem = this;
            Picked ();
            SoundManager.PlaySfx (SoundManager.instance.pick);
        } else {
            //Click 2 same item
            if (HandleGameplay.Instance.startItem.gameObject == gameObject) {
                HandleGameplay.Instance.startItem.UnPicked ();
                // Clicking the pending tile again cancels it and counts as a wrong link, resetting
                // Combo.
                UnPicked ();
                HandleGameplay.Instance.startItem = null;
                GameManager.Instance.Combo = 0;
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
            // An equal ID only allows a link; CheckCollide still decides whether a free path
            // exists.
            if (HandleGameplay.Instance.startItem.ID == ID) {
                CheckCollide ();
            } else {
                //Click 2 different item
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);

            }
            anim.SetBool ("ispicked", false);
            HandleGameplay.Instance.startItem = null;
        }

    }

    /// <summary>
    /// Switches to the selected look: picked sprite, picked effect and animator flag. UnPicked
    /// reverses all three.
    /// </summary>
    public void Picked () {
        anim.SetBool ("ispicked", true);
        imageBox.sprite = pickedSprite;
        pickedEffect.SetActive (true);
    }

    public void UnPicked () {
        anim.SetBool ("ispicked", false);
        imageBox.sprite = normalSprite;
        pickedEffect.SetActive (false);
    }

    /// <summary>
    /// differenceX and differenceY are the start tile's offset from this tile. For example, a start
    /// tile up and to the right gives both values positive, so right and up are tried before left
    /// and down. The &amp;&amp; chain stops at the first CheckLine1 that finds a path, and that
    /// call has already run Correct, so the order decides which path is used and drawn.
    /// </summary>
    public void CheckCollide () {
        float differenceX = HandleGameplay.Instance.startItem.transform.position.x - transform.position.x;
        float differenceY = HandleGameplay.Instance.startItem.transform.position.y - transform.position.y;
        if (differenceX > 0 && differenceY > 0) {
            //Right Up
            if (!CheckLine1 (Vector2.right, false, false) && !CheckLine1 (Vector2.up, false, false) && !CheckLine1 (Vector2.left, false, false) && !CheckLine1 (Vector2.down, false, false)) {
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
        } else if (differenceX > 0 && differenceY < 0) {
            //Right Down
            if (!CheckLine1 (Vector2.right, false, false) && !CheckLine1 (Vector2.down, false, false) && !CheckLine1 (Vector2.left, false, false) && !CheckLine1 (Vector2.up, false, false)) {
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
        } else if (differenceX < 0 && differenceY > 0) {
            //Left Up
            if (!CheckLine1 (Vector2.left, false, false) && !CheckLine1 (Vector2.up, false, false) && !CheckLine1 (Vector2.right, false, false) && !CheckLine1 (Vector2.down, false, false)) {
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
        } else if (differenceX < 0 && differenceY < 0) {
            //Left Down
            if (!CheckLine1 (Vector2.left, false, false) && !CheckLine1 (Vector2.down, false, false) && !CheckLine1 (Vector2.right, false, false) && !CheckLine1 (Vector2.up, false, false)) {
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
        } else if (differenceX == 0 && differenceY > 0) {
            //top
            if (!CheckLine1 (Vector2.up, false, false) && !CheckLine1 (Vector2.right, false, false) && !CheckLine1 (Vector2.left, false, false)) {
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
        } else if (differenceX == 0 && differenceY < 0) {
            //bottom
            if (!CheckLine1 (Vector2.down, false, false) && !CheckLine1 (Vector2.right, false, false) && !CheckLine1 (Vector2.left, false, false)) {
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
        } else if (differenceX > 0 && differenceY == 0) {
            //right
            if (!CheckLine1 (Vector2.right, false, false) && !CheckLine1 (Vector2.up, false, false) && !CheckLine1 (Vector2.down, false, false)) {
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
        } else if (differenceX < 0 && differenceY == 0) {
            //left
            if (!CheckLine1 (Vector2.left, false, false) && !CheckLine1 (Vector2.up, false, false) && !CheckLine1 (Vector2.down, false, false)) {
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
        } else {
            // Reached only when both offsets are zero, so all four directions are tried.
            if (!CheckLine1 (Vector2.right, false, false) && !CheckLine1 (Vector2.left, false, false) && !CheckLine1 (Vector2.up, false, false) && !CheckLine1 (Vector2.down, false, false)) {
                GameManager.Instance.Combo = 0;
                HandleGameplay.Instance.startItem.UnPicked ();
                UnPicked ();
                GameManager.Instance.WrongLink ();
                SoundManager.PlaySfx (SoundManager.instance.wrong);
                return;
            }
        }
        // Only a found link reaches here; every failure branch resets Combo and returns early.
        GameManager.Instance.Combo++;
    }

    /// <summary>
    /// Tells whether any same-ID tile can be reached from this tile under the link rules. With
    /// isSearch true, the first one found is highlighted and stored as hint1 and hint2; otherwise
    /// only the result is used.
    /// </summary>
    public bool CheckHint (bool isSearch) {
        bool haveHint = true;
        if (!CheckLine1 (Vector2.right, true, isSearch) && !CheckLine1 (Vector2.left, true, isSearch) && !CheckLine1 (Vector2.up, true, isSearch) && !CheckLine1 (Vector2.down, true, isSearch)) {
            haveHint = false;
        }
        return haveHint;
    }

    public void SetHint () {
        anim.SetTrigger ("hint");
    }
    /// <summary>
    /// Tries paths whose first segment leaves this tile in direction. The ray stops at the first
    /// collider, and pointLine1 becomes the number of free cells before it. For example, a tile
    /// three cells away gives 3 * distance2items / distance2items = 3, minus 1, which is 2 free
    /// cells.
    /// </summary>
    bool CheckLine1 (Vector2 direction, bool checkHint, bool isSearch) {
        //LINE 1
        pointLine1 = 0;
        RaycastHit2D hit = Physics2D.Raycast (transform.position, direction);

        //CHECK IF THERE IS ANOTHER ITEM THAT BORDER THE CURRENT ONE
        if (hit) {
            //CHECK POINTLINE 1
            pointLine1 = Mathf.RoundToInt (Vector2.Distance (hit.collider.transform.position, transform.position) / HandleGameplay.Instance.distance2items);
            pointLine1 -= 1;

        } else {
            //CASE : NO BORDER ITEM AVAILABLE
            //PointLine1 equal distance from this to the outer line
            if (direction == Vector2.up) {
                // With nothing hit, the loop steps outward until it reaches the stored bound, at
                // most 20 steps. The count includes one step at or past the bound: a bound two
                // cells up gives i = 0, 1, 2 and pointLine1 = 3, so the path may run beyond the
                // outermost tiles.
                for (int i = 0; i < 20; i++) {
                    pointLine1++;
                    if ((transform.position.y + i * HandleGameplay.Instance.distance2items) >= HandleGameplay.Instance.minPoint.y) {
                        break;
                    }
                }
            } else if (direction == Vector2.down) {
                for (int i = 0; i < 20; i++) {
                    pointLine1++;
                    if ((transform.position.y - i * HandleGameplay.Instance.distance2items) <= HandleGameplay.Instance.maxPoint.y) {
                        break;
                    }
                }
            } else if (direction == Vector2.right) {
                for (int i = 0; i < 20; i++) {
                    pointLine1++;
                    if ((transform.position.x + i * HandleGameplay.Instance.distance2items) >= HandleGameplay.Instance.maxPoint.x) {
                        break;
                    }
                }

            } else {
                for (int i = 0; i < 20; i++) {
                    pointLine1++;
                    if ((transform.position.x - i * HandleGameplay.Instance.distance2items) <= HandleGameplay.Instance.minPoint.x) {
                        break;
                    }
                }
            }
        }

        if (hit) {
            //THERE IS AN ITEM
            OnetItem item = hit.collider.GetComponent<OnetItem> ();
            // In hint mode, any same-ID tile the ray meets is a hint. In link mode, only the
            // pending start tile counts.
            if (checkHint && item && item.ID == ID) {
                //Check Hint
                if (isSearch) {
                    SetHint ();
                    item.SetHint ();
                    HandleGameplay.Instance.hint1 = this;
                    HandleGameplay.Instance.hint2 = item;
                }
                return true;
            }
            // In hint mode this line is reached only for a different ID, which fails before
            // startItem is read, so startItem may be null then.
            if (item && item.ID == ID && item.gameObject == HandleGameplay.Instance.startItem.gameObject) {
                //CASE 1 OF ONET - NO MORE LINE NEEDED
                Correct (1);
                return true;
            }
        }
        //IF POINTLINE1 0 LEAVE NO NEED TO CHECK MORE
        if (pointLine1 <= 0) {
            return false;
        }

        // Line1 is a shared field, so it is rebuilt for each direction tried.
        Line1.Clear ();

        //IF RIGHT OR LEFT -  CHECK TOP OR BOTTOM
        if (direction == Vector2.right || direction == Vector2.left) {
            if (!checkHint) {
                // A path that leaves sideways always ends on a different row after its turns. With
                // the start on this row, only the direct hit above could have linked them.
                if (HandleGameplay.Instance.startItem.transform.position.y == transform.position.y) {
                    return false;
                }
            }

            //fill in list
            for (int i = 1; i <= pointLine1; i++)
                Line1.Add (new Vector2 (transform.position.x + i * HandleGameplay.Instance.distance2items * ((direction == Vector2.right) ? 1 : -1), transform.position.y));

            // Hint mode tries both turns, while link mode turns only toward the start tile's row.
            if (checkHint) {
                if (CheckLine2 (Vector2.up, checkHint, isSearch)) {
                    return true;
                }
                if (CheckLine2 (Vector2.down, checkHint, isSearch)) {
                    return true;
                }
                return false;
            }

            if (!checkHint) {
                if (HandleGameplay.Instance.startItem.transform.position.y > transform.position.y) {
                    return CheckLine2 (Vector2.up, checkHint, isSearch);
                }
            }
            return CheckLine2 (Vector2.down, checkHint, isSearch);

        } else {
            if (!checkHint) {
                // Same reasoning by column for a vertical first segment.
                if (HandleGameplay.Instance.startItem.transform.position.x == transform.position.x) {
                    return false;
                }

            }
            //IF TOP OR BOTTOM - CHECK RIGHT OR LEFT
            for (int i = 1; i <= pointLine1; i++)
                Line1.Add (new Vector2 (transform.position.x, transform.position.y + i * HandleGameplay.Instance.distance2items * ((direction == Vector2.up) ? 1 : -1)));

            if (checkHint) {
                if (CheckLine2 (Vector2.right, checkHint, isSearch)) {
                    return true;
                }
                if (CheckLine2 (Vector2.left, checkHint, isSearch)) {
                    return true;
                }
                return false;
            }

            // Hint mode has already returned above, so this runs only for a real link and turns
            // toward the start tile's column.
            if (HandleGameplay.Instance.startItem.transform.position.x > transform.position.x)
                return CheckLine2 (Vector2.right, checkHint, isSearch);
            return CheckLine2 (Vector2.left, checkHint, isSearch);
        }

    }

    /// <summary>
    /// Each free cell of Line1 is tried in turn as the first corner, saved in point1, and a ray is
    /// cast from it in direction. A direct hit on the start tile gives a two-segment link;
    /// otherwise the free cells past the corner become Line2 for CheckLine3. The loop stops at the
    /// first success, leaving point1 and point2 on that path.
    /// </summary>
    bool CheckLine2 (Vector2 direction, bool checkHint, bool isSearch) {
        //LINE 2
        pointLine2 = 0;
        bool result = false;
        for (int i = 0; i < Line1.Count; i++) {
            //START FROM EACH PERPENDICULAR POINT
            Vector2 x = Line1[i];
            point1 = x;
            RaycastHit2D hit = Physics2D.Raycast (x, direction);
            if (hit) {
                //CHECK POINTLINE
                pointLine2 = Mathf.RoundToInt (Vector2.Distance (hit.collider.transform.position, x) / HandleGameplay.Instance.distance2items);
                pointLine2 -= 1;
            } else {
                //CASE : NO BORDER ITEM AVAILABLE
                //PointLine2 equal distance from this to the outer line
                if (direction == Vector2.up) {
                    for (int j = 0; j < 20; j++) {
                        pointLine2++;
                        if ((x.y + j * HandleGameplay.Instance.distance2items) >= HandleGameplay.Instance.minPoint.y) {
                            break;
                        }
                    }
                } else if (direction == Vector2.down) {
                    for (int j = 0; j < 20; j++) {
                        pointLine2++;
                        if ((x.y - j * HandleGameplay.Instance.distance2items) <= HandleGameplay.Instance.maxPoint.y) {
                            break;
                        }
                    }
                } else if (direction == Vector2.right) {
                    for (int j = 0; j < 20; j++) {
                        pointLine2++;
                        if ((x.x + j * HandleGameplay.Instance.distance2items) >= HandleGameplay.Instance.maxPoint.x) {
                            break;
                        }
                    }

                } else {
                    for (int j = 0; j < 20; j++) {
                        pointLine2++;
                        if ((x.x - j * HandleGameplay.Instance.distance2items) <= HandleGameplay.Instance.minPoint.x) {
                            break;
                        }
                    }
                }
            }
            if (hit) {
                OnetItem item = hit.collider.GetComponent<OnetItem> ();
                if (checkHint && item && item.ID == ID) {
                    if (isSearch) {
                        SetHint ();
                        item.SetHint ();
                        HandleGameplay.Instance.hint1 = this;
                        HandleGameplay.Instance.hint2 = item;
                    }
                    return true;
                }
                if (item && item.ID == ID && item.gameObject == HandleGameplay.Instance.startItem.gameObject) {
                    //CASE 2 OF ONET - NO MORE LINE NEED
                    Correct (2);
                    result = true;
                    break;
                }
            }

            // No free cell lies past this corner, so no third segment can start here; move on to
            // the next corner.
            if (pointLine2 <= 0) {
                continue;
            }
            // Line2 is rebuilt for each corner.
            Line2.Clear ();

            if (direction == Vector2.right || direction == Vector2.left) {
                if (!checkHint) {
                    if (HandleGameplay.Instance.startItem.transform.position.y == x.y) {
                        result = false;
                    }

                }
                //IF LEFT OR RIGHT - CHECK UP OR DOWN

                for (int j = 1; j <= pointLine2; j++)
                    Line2.Add (new Vector2 (x.x + j * HandleGameplay.Instance.distance2items * ((direction == Vector2.right) ? 1 : -1), x.y));
                // Hint mode tries both directions for the last segment and moves on if neither
                // finds a match; link mode turns only toward the start tile.
                if (checkHint) {
                    if (CheckLine3 (Vector2.up, checkHint, isSearch)) {
                        return true;
                    }
                    if (CheckLine3 (Vector2.down, checkHint, isSearch)) {
                        return true;
                    }
                    continue;
                }

                if (HandleGameplay.Instance.startItem.transform.position.y > x.y) {
                    result = CheckLine3 (Vector2.up, checkHint, isSearch);
                } else {
                    result = CheckLine3 (Vector2.down, checkHint, isSearch);
                }
                if (result)
                    break;

            } else {
                if (!checkHint) {
                    if (HandleGameplay.Instance.startItem.transform.position.x == x.x) {
                        result = false;
                    }

                }
                //CHECK UP DOWN - CHECK LEFT RIGHT
                for (int j = 1; j <= pointLine2; j++)
                    Line2.Add (new Vector2 (x.x, x.y + j * HandleGameplay.Instance.distance2items * ((direction == Vector2.up) ? 1 : -1)));

                if (checkHint) {
                    if (CheckLine3 (Vector2.right, checkHint, isSearch)) {
                        return true;
                    }
                    if (CheckLine3 (Vector2.left, checkHint, isSearch)) {
                        return true;
                    }
                    continue;
                }

                if (HandleGameplay.Instance.startItem.transform.position.x > x.x)
                    result = CheckLine3 (Vector2.right, checkHint, isSearch);
                else
                    result = CheckLine3 (Vector2.left, checkHint, isSearch);
                if (result)
                    break;

            }


        }

        // False when no corner of Line1 led to the start tile.
        return result;
    }
    /// <summary>
    /// Tries each Line2 cell as the second corner, saved in point2, and casts the final segment.
    /// Unlike the first two segments, no free-cell count is needed, because this ray must end on
    /// the matching tile itself.
    /// </summary>
    bool CheckLine3 (Vector2 direction, bool checkHint, bool isSearch) {
        bool result = false;
        //LINE 3
        for (int i = 0; i < Line2.Count; i++) {
            Vector2 x = Line2[i];
            point2 = x;
            RaycastHit2D hit = Physics2D.Raycast (x, direction);
            if (hit) {
                OnetItem item = hit.collider.GetComponent<OnetItem> ();
                if (checkHint && item && item.ID == ID) {
                    if (isSearch) {
                        SetHint ();
                        item.SetHint ();
                        HandleGameplay.Instance.hint1 = this;
                        HandleGameplay.Instance.hint2 = item;
                    }
                    return true;
                }
                if (item && item.ID == ID && item.gameObject == HandleGameplay.Instance.startItem.gameObject) {
                    Correct (3);
                    result = true;
                    break;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Builds the drawn path in HandleGameplay.Points, from this tile through the saved corners to
    /// the start tile: numberLine + 1 points in all. For example, a three-segment link gives this,
    /// point1, point2, start. The line effect is spawned only after numberLine and Points are set,
    /// and then both tiles are resolved through Correct(bool), the start tile first.
    /// </summary>
    void Correct (int numberLine) {
        SoundManager.PlaySfx (SoundManager.instance.correct);
        HandleGameplay.Instance.Points.Clear ();
        HandleGameplay.Instance.CheckAvailableItems ();
        if (numberLine == 1) {
            HandleGameplay.Instance.Points.Add (transform.position);
            HandleGameplay.Instance.Points.Add (HandleGameplay.Instance.startItem.transform.position);
        } else if (numberLine == 2) {
            HandleGameplay.Instance.Points.Add (transform.position);
            HandleGameplay.Instance.Points.Add (point1);
            HandleGameplay.Instance.Points.Add (HandleGameplay.Instance.startItem.transform.position);
        } else if (numberLine == 3) {
            HandleGameplay.Instance.Points.Add (transform.position);
            HandleGameplay.Instance.Points.Add (point1);
            HandleGameplay.Instance.Points.Add (point2);
            HandleGameplay.Instance.Points.Add (HandleGameplay.Instance.startItem.transform.position);
        }
        HandleGameplay.Instance.numberLine = numberLine;
        Instantiate (HandleGameplay.Instance.LineEffect, new Vector2 (0, 0), Quaternion.identity);
        HandleGameplay.Instance.startItem.Correct (false);
        Correct (false);
    }

    /// <summary>
    /// Unless force is true, a locked tile only loses its lock and stays in play. Otherwise it is
    /// removed from HandleGameplay's tiles, plays its match effect and, if it carries the explosion
    /// marker, passes its ID and position to HandleGameplay.CheckExplosion.
    /// </summary>
    public void Correct (bool force) {
        if (!force)
            if (lockedObj.activeInHierarchy) {
                Instantiate (UnlockFX, transform.position, Quaternion.identity);
                SoundManager.PlaySfx(SoundManager.instance.unlock);
                lockedObj.SetActive(false);
                ResetAnim();
                UnPicked();
                return;
            }
        HandleGameplay.Instance.RemoveOnet (this);
        if (correctEffect)
            correctEffect.SetActive (true);
        Picked ();
        anim.SetTrigger ("correct");
        GameManager.Instance.ShowFloatingText (null, transform.position, Color.yellow);
        // A disabled collider lets later rays pass through this cell, so it counts as free for new
        // links while the effect plays.
        GetComponent<BoxCollider2D> ().enabled = false;
        if(explosionObject.activeInHierarchy) {
            HandleGameplay.Instance.CheckExplosion(ID, transform.position);
        }
        // Disables this component only; the object itself remains until DisableAnimator destroys
        // it.
        enabled = false;
    }

    /// <summary>
    /// Stops the tile's animation and input, clears its effects and destroys it. Stored hint
    /// references are reset and cleared only when both are set and neither is this tile.
    /// </summary>
    public void DisableAnimator () {
        anim.enabled = false;
        GetComponent<Button> ().enabled = false;
        UnPicked ();
        pickedEffect.SetActive (false);
        correctEffect.SetActive (false);
        if (HandleGameplay.Instance.hint1 && HandleGameplay.Instance.hint1.gameObject != gameObject && HandleGameplay.Instance.hint2 && HandleGameplay.Instance.hint2.gameObject != gameObject) {
            HandleGameplay.Instance.hint1.ResetAnim ();
            HandleGameplay.Instance.hint1 = null;
            HandleGameplay.Instance.hint2.ResetAnim ();
            HandleGameplay.Instance.hint2 = null;
        }
        Destroy (gameObject);
    }

    #region IListener implementation

    public void IPlay () {
    }

    public void ISuccess () {}

    public void IPause () { }

    public void IUnPause () { }

    public void IGameOver () { }
    #endregion
    //CHANGING POS
	public void MoveNewPosition(Vector3 pos) {
		// Hands the target to the Moving component and enables it, so its Update starts sliding
		// the tile there.
		GetComponent<Moving> ().Init(pos);
		GetComponent<Moving> ().enabled = true;
	}
}
