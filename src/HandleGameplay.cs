/*
 * Builds and runs one board of a pair-matching tile game. Awake sizes a GridLayoutGroup, spawns
 * the tile objects and collects their OnetItem components. Start then deals an even number of each
 * tile ID, shuffles them into place and lets Update reveal them two at a time. After one second a
 * coroutine freezes the layout, records the tile spacing and reshuffles if no pair can link.
 * During play, Update applies the chosen gravity each frame and runs an automatic hint once
 * timeb4Search seconds have passed since the last removed tile.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class HandleGameplay : MonoBehaviour, IListener
{
    /// <summary>
    /// Value copy of a tile's face, used while building and reshuffling the board. Because it is a
    /// struct, changing a field on a local copy leaves the list entry unchanged until the copy is
    /// written back.
    /// </summary>
    private struct Item
    {
        public int ID;
        public Sprite sprite;
        public bool isLocked;
        public bool isExplosion;
    }
    public OnetGame.GameMode Mode;
    public enum MatrixSize
    {
        Custom,
        Large,
        Medium,
        Small,
    }
    /// <summary>
    /// Chooses how Awake sizes the grid. Custom uses rowItems, columnItem and sizeOfItem; the other
    /// sizes use the MatrixDefault presets.
    /// </summary>
    public MatrixSize matrixSize;
    public GameObject onetObj;
    [HideInInspector]
    public GridLayoutGroup gridLayout;
    #region AutoSearch
    [Header("Auto Search")]
    public bool isAutoSearch = true;
    /// <summary>
    /// Seconds after the last removed tile before Update shows a hint by itself.
    /// </summary>
    public float timeb4Search = 10.0f;
    private bool isAllowSearch;
    private float timeSearchCounting;
    #endregion
    //API
    public OnetItem startItem { get; set; }
    #region API
    public int numberLine { get; set; }
    public GameObject EffectContainer { get; set; }
    /// <summary>
    /// Set one second after Start from the first two tiles. Gravity steps this far back from an
    /// object its ray hits.
    /// </summary>
    public float distance2items { get; set; }
    #endregion
    #region matrixPosition
    [HideInInspector]
    public Vector2 minPoint;
    [HideInInspector]
    public Vector2 maxPoint;
    #endregion

    /// <summary>
    /// Awake overwrites this, so with several boards it refers to the last one that woke.
    /// </summary>
    public static HandleGameplay Instance;
    #region ArcadeMode
    public enum ArcadeGravityDirection
    {
        Up, Down, Right, Left, None
    }
    public ArcadeGravityDirection _ArcadeGravityDirection;
    /// <summary>
    /// Number of random picks marked as explosion tiles in Explosion and TimeChallenge modes. A
    /// pick can repeat, so fewer tiles may end up marked.
    /// </summary>
    public int ArcadeExplosionItems = 2;
    /// <summary>
    /// Number of locked pairs added in Explosion mode. They take the place of that many ordinary
    /// pairs.
    /// </summary>
    public int ArcadeExplosionItemsLockedCouple = 1;

    #endregion

    #region Random Types of Item
    public GameObject emptySprite;
    private GameObject emptyHolder;
    public Sprite[] itemSprites;
    /// <summary>
    /// Caps how many distinct sprites one board uses. The number actually used is the smaller of
    /// this value and itemSprites.Length.
    /// </summary>
    public int maxTypeOfItems = 30;
    [HideInInspector]
    public List<OnetItem> onetItems = null;
    /// <summary>
    /// listHalf holds one tile of each pair. listFull holds the whole board before it is shuffled.
    /// </summary>
    private List<Item> listHalf, listFull;
    #endregion

    #region Start
    public float timer = 300;
    public float sizeOfItem = 35.0f;
    #endregion

    #region Showup
    private float timeShowUp = 0;
    private int showUpIndex;
    private bool allowShowup = false;
    #endregion

    #region Matrix Size
    [Header("Custom")]
    public int rowItems = 7;
    public int columnItem = 12;
    public float showUpDelay = 0.1f;
    #endregion

    void Awake()
    {
        Instance = this;
        gridLayout = GetComponent<GridLayoutGroup>();
        // Holds the background sprites that SpawnEmptyObject places under each tile once the
        // layout is frozen.
        emptyHolder = new GameObject();
        emptyHolder.name = "emptyHolder";
        emptyHolder.transform.SetParent(transform);
        emptyHolder.transform.localScale = Vector3.one;
        int itemCount = 0;
        // Example: Custom with 7 rows and 12 columns spawns 84 tiles in a grid 12 cells wide.
        switch (matrixSize)
        {
            case MatrixSize.Custom:
                itemCount = rowItems * columnItem;
                gridLayout.cellSize = new Vector2(sizeOfItem, sizeOfItem);
                gridLayout.constraintCount = columnItem;
                break;
            case MatrixSize.Large:
                itemCount = MatrixDefault.LargeColumn * MatrixDefault.LargeRow;
                gridLayout.cellSize = new Vector2(MatrixDefault.LargeSize, MatrixDefault.LargeSize);
                gridLayout.constraintCount = MatrixDefault.LargeColumn;
                break;
            case MatrixSize.Medium:
                itemCount = MatrixDefault.MediumColumn * MatrixDefault.MediumRow;
                gridLayout.cellSize = new Vector2(MatrixDefault.MediumSize, MatrixDefault.MediumSize);
                gridLayout.constraintCount = MatrixDefault.MediumColumn;
                break;
            case MatrixSize.Small:
                itemCount = MatrixDefault.SmallColumn * MatrixDefault.SmallRow;
                gridLayout.cellSize = new Vector2(MatrixDefault.SmallSize, MatrixDefault.SmallSize);
                gridLayout.constraintCount = MatrixDefault.SmallColumn;
                break;
            default:
                break;
        }

        // Tiles are spawned before GetComponentsInChildren runs below, so onetItems lists them in
        // child order. IPlay takes the first and last entries as the board bounds.
        for (int i = 0; i < itemCount; i++)
        {
            GameObject go = Instantiate(onetObj, transform);
            go.transform.localScale = Vector3.one;
        }
        Points = new List<Vector2>();
        listHalf = new List<Item>();
        listFull = new List<Item>();
        onetItems = new List<OnetItem>();
        OnetItem[] itemOnet = gameObject.GetComponentsInChildren<OnetItem>();
        for (int i = 0; i < itemOnet.Length; i++)
        {
            onetItems.Add(itemOnet[i]);
        }
        EffectContainer = new GameObject();
        EffectContainer.name = "EffectContainer";
    }
    void Start()
    {
        // RandomItem and RandomPosition run in this same frame, so every tile already has its face
        // when the delayed check in the coroutine runs.
        StartCoroutine(disable());
        RandomItem();
        RandomPosition();
    }
    void Update()
    {
        // Gravity and auto-search run only while GameManager is in the Playing state. The show-up
        // animation below runs in any state.
        if (GameManager.Instance.State == GameManager.GameState.Playing)
        {
            ArcadeMode();
            if (isAllowSearch == true)
            {
                // RemoveOnet resets this counter and rearms the flag, so at most one automatic
                // hint appears after each removal.
                timeSearchCounting += Time.deltaTime;
                if (timeSearchCounting >= timeb4Search)
                {
                    CheckHint();
                    isAllowSearch = false;
                }
            }
        }

        #region Showup
        timeShowUp += Time.deltaTime;
        if (allowShowup == false) return;
        if (timeShowUp < showUpDelay) return;
        timeShowUp = 0;
        // Reveals tiles from both ends toward the middle, one pair per showUpDelay. Example: with
        // 84 tiles, index 41 shows tiles 41 and 42, the index reaches 42, and FinishInit is
        // called.
        onetItems[showUpIndex].ShowUp();
        onetItems[onetItems.Count - showUpIndex - 1].ShowUp();
        showUpIndex++;
        if (showUpIndex >= onetItems.Count / 2)
        {
            allowShowup = false;
            MenuManager.Instance.FinishInit();
        }
        #endregion
    }

    #region Init System
    IEnumerator disable()
    {
        // Waits a second so the GridLayoutGroup has placed the tiles before their positions are
        // read and the layout is switched off, after which tiles can be moved by position.
        yield return new WaitForSeconds(1.0f);

        // Spacing between neighbouring tiles, taken from the first two tiles, so onetItems needs
        // at least two entries.
        distance2items = Vector2.Distance(onetItems[0].transform.position, onetItems[1].transform.position);
        gridLayout.enabled = false;
        SpawnEmptyObject();
        foreach (OnetItem obj in onetItems)
        {
            if (obj.enabled == false) continue;
            Debug.Log(obj.name);
            // The check ends as soon as one enabled tile returns true from CheckHint(false). If
            // none does, the board is reshuffled.
            if (obj.CheckHint(false))
            {
                yield break;
            }
        }
        Swap();
    }

    void SpawnEmptyObject()
    {
        foreach (OnetItem obj in onetItems)
        {
            // Places one background sprite at each tile's frozen position, parented to
            // emptyHolder.
            GameObject go = Instantiate(emptySprite, obj.transform.position, Quaternion.identity, emptyHolder.transform);
            go.transform.localScale = Vector3.one;
        }
    }

    void RandomItem()
    {
        listHalf.Clear();
        listFull.Clear();

        List<Sprite> tempItems = new List<Sprite>(itemSprites);
        List<Sprite> newItems = new List<Sprite>();

        // Draws n distinct sprites without replacement. An ID is the sprite's index in newItems,
        // so within one board each ID always maps to the same sprite.
        int n = Mathf.Min((maxTypeOfItems), itemSprites.Length);
        for (int i = 0; i < n; i++)
        {
            int sp = UnityEngine.Random.Range(0, tempItems.Count);
            newItems.Add(tempItems[sp]);
            tempItems.RemoveAt(sp);
        }

        for (int i = 0; i < newItems.Count; i++)
        {
            Item it = new Item();
            it.ID = i;
            it.sprite = newItems[i];
            it.isLocked = false;
            it.isExplosion = false;
            listHalf.Add(it);
        }

        Debug.Log(Mode);

        if (Mode == OnetGame.GameMode.Explosion)
        {
            // Example: 84 tiles, 30 sprites and 1 locked couple give 42 − 30 − 1 = 11 extra
            // halves. listFull then gets 2 × 41 = 82 ordinary tiles plus 2 locked ones, 84 in all.
            int newSize = (onetItems.Count / 2) - listHalf.Count - ArcadeExplosionItemsLockedCouple;

            for (int i = 0; i < newSize; i++)
            {
                int sp = UnityEngine.Random.Range(0, newItems.Count);
                Item it = new Item();
                it.ID = sp;
                it.sprite = newItems[sp];
                it.isLocked = false;
                it.isExplosion = false;
                listHalf.Add(it);
            }

            // Adding listHalf twice gives every ID an even count, so every tile has a partner to
            // match.
            listFull.AddRange(listHalf);
            listFull.AddRange(listHalf);

            if (ArcadeExplosionItemsLockedCouple > 0)
            {
                // The first locked tile of each couple copies a random tile already in listFull and
                // the second copies the first, so every ID keeps an even count.
                int locked = ArcadeExplosionItemsLockedCouple * 2;
                for (int i = 0; i < locked; i++)
                {
                    Item obj = listFull[i % 2 == 0 ? UnityEngine.Random.Range(0, listFull.Count) : listFull.Count - 1];
                    // obj is a struct copy, so the tile picked from listFull stays unlocked there
                    // and only the appended copy is locked.
                    obj.isLocked = true;
                    obj.isExplosion = false;
                    listFull.Add(obj);
                }
                Debug.Log("XXXX" + listFull.Count);
            }
        }
        else
        {
            // The count is onetItems.Count / 2 − listHalf.Count, taken once before listHalf grows.
            int newSize = (onetItems.Count / 2) - listHalf.Count;
            for (int i = 0; i < newSize; i++)
            {
                int sp = UnityEngine.Random.Range(0, newItems.Count);
                Item it = new Item();
                it.ID = sp;
                it.sprite = newItems[sp];
                it.isLocked = false;
                listHalf.Add(it);
            }

            listFull.AddRange(listHalf);
            listFull.AddRange(listHalf);
        }

        // Explosion marks are set on existing entries, so they change no ID counts.
        if (Mode == OnetGame.GameMode.Explosion || Mode == OnetGame.GameMode.TimeChallenge)
        {
            for (int i = 0; i < ArcadeExplosionItems; i++)
            {
                int explosionItem = UnityEngine.Random.Range(0, listFull.Count);
                var item = listFull[explosionItem];
                item.isExplosion = true;

                // The changed copy is written back because item is a struct copy.
                listFull[explosionItem] = item;
            }

        }
    }

    void RandomPosition()
    {
        List<Item> mixedListOnet = new List<Item>();
        int onetFullCount = listFull.Count;
        // Shuffles by drawing entries at random without replacement, which leaves listFull empty.
        // RandomItem fills it again before any later deal.
        for (int i = 0; i < onetFullCount; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, listFull.Count);
            mixedListOnet.Add(listFull[randomIndex]);
            listFull.RemoveAt(randomIndex);
        }
        Debug.Log("mixedListOnet size: " + mixedListOnet.Count + "onetItem size: " + onetItems.Count);
        for (int i = 0; i < onetItems.Count; i++)
        {
            // Tile i receives the i-th shuffled face, so listFull must have held at least
            // onetItems.Count entries.
            onetItems[i].Init(mixedListOnet[i].sprite, mixedListOnet[i].ID, mixedListOnet[i].isLocked, mixedListOnet[i].isExplosion);
        }
        // Update starts revealing tiles only from here on.
        allowShowup = true;
    }
    #endregion

    #region CheckHint
    /// <summary>
    /// Clears the hint animation on every enabled tile. It then stops at the first enabled tile
    /// whose CheckHint(true) returns true. If no tile returns true, it clears startItem and
    /// reshuffles the board.
    /// </summary>
    public void CheckHint()
    {
        foreach (OnetItem obj in onetItems)
        {
            if (obj.enabled == false) continue;
            obj.ResetAnim();
        }
        foreach (OnetItem obj in onetItems)
        {
            if (obj.enabled == false) continue;
            Debug.Log(obj.name);
            if (obj.CheckHint(true))
            {
                return;
            }
        }
        startItem = null;
        Debug.Log("No Item Available, Swap for free");
        Swap();
    }
    public void CheckAvailableItems()
    {
        // Waits a second before checking, then calls GameManager.CantLink if no enabled tile
        // reports a partner. An empty board is skipped because RemoveOnet has already reported
        // success.
        StartCoroutine(CheckAvailableItemCo());
    }
    #endregion

    public void RemoveOnet(OnetItem item)
    {
        // Removing the last tile calls Success, and the remaining steps still run afterwards.
        onetItems.Remove(item);
        if (onetItems.Count == 0)
        {
            GameManager.Instance.Success();
        }
        if (Mode == OnetGame.GameMode.TimeChallenge)
        {
            // In TimeChallenge every removal sets GameManager.time to 0.
            GameManager.Instance.time = 0;
        }
        timeSearchCounting = 0;
        // Restarts the auto-search countdown after each removal, but only when isAutoSearch is on.
        isAllowSearch = isAutoSearch;
    }

    IEnumerator CheckAvailableItemCo()
    {
        yield return new WaitForSeconds(1);
        if (onetItems.Count > 0)
        {
            foreach (OnetItem obj in onetItems)
            {
                if (obj.enabled == false) continue;
                if (obj.CheckHint(false))
                {
                    yield break;
                }
            }
            GameManager.Instance.CantLink();
        }

    }

    #region Showup
    /// <summary>
    /// Shows every tile at once, without the paired delay that Update uses.
    /// </summary>
    void ShowupOnet()
    {
        for (int i = 0; i < onetItems.Count; i++)
        {
            timeShowUp = 0;
            onetItems[i].ShowUp();
        }
    }
    #endregion

    #region Skills
    /// <summary>
    /// Reshuffles the tiles, keeping their locked and explosion state, until at least one pair can
    /// be linked. It stops once no two tiles share an ID, as no layout can link them then.
    /// </summary>
    public void Swap()
    {
        SoundManager.PlaySfx(SoundManager.instance.swap);
        bool available = false;

        do
        {
            foreach (OnetItem obj in onetItems)
            {
                if (obj.enabled == false) continue;
                // Every enabled tile plays the swap animation and loses its picked state before
                // its face changes.
                obj.anim.SetTrigger("swap");
                obj.anim.SetBool("ispicked", false);
            }

            // Snapshots every tile's face, disabled tiles included. Locked and explosion state are
            // read from whether those child objects are active.
            List<Item> items = new List<Item>();
            foreach (OnetItem item in onetItems)
            {
                Item it = new Item();
                it.ID = item.ID;
                it.sprite = item.spriteX;
                it.isLocked = item.lockedObj.activeInHierarchy;
                it.isExplosion = item.explosionObject.activeInHierarchy;
                items.Add(it);
            }

            // Deals the snapshot back in random order without replacement, so the set of faces on
            // the board stays the same.
            for (int i = 0; i < onetItems.Count; i++)
            {
                int index = UnityEngine.Random.Range(0, items.Count);
                onetItems[i].Init(items[index].sprite, items[index].ID, items[index].isLocked, items[index].isExplosion);
                items.RemoveAt(index);
            }

            foreach (OnetItem obj in onetItems)
            {
                if (obj.enabled == false) continue;
                Debug.Log(obj.name);
                if (obj.CheckHint(false))
                {
                    available = true;
                    break;
                }
            }
        }
        while (available == false && onetItems.GroupBy(obj => obj.ID).Any(kind => kind.Count() > 1));

        // Drops the picked tile, whose face the shuffle has replaced.
        startItem = null;
    }
    #endregion

    #region Link effect
    [Header("Link Effect")]
    public GameObject LineEffect;
    #endregion

    [HideInInspector]
    public List<Vector2> Points;
    [HideInInspector]
    public OnetItem hint1;
    [HideInInspector]
    public OnetItem hint2;

    public void IPlay()
    {
        GameManager.Instance.Timer = timer;

        // The tiles must already be in place here, since their positions become the bounds that
        // Gravity uses.
        minPoint = onetItems[0].transform.position;
        maxPoint = onetItems[onetItems.Count - 1].transform.position;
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


    #region Success
    public void ISuccess()
    {

    }
    #endregion

    public void ArcadeMode()
    {
        // Update calls this in every Playing frame. None leaves the tiles where they are.
        switch (_ArcadeGravityDirection)
        {
            case ArcadeGravityDirection.Up:
                Gravity(Vector2.up);
                break;
            case ArcadeGravityDirection.Down:
                Gravity(Vector2.down);
                break;
            case ArcadeGravityDirection.Right:
                Gravity(Vector2.right);
                break;
            case ArcadeGravityDirection.Left:
                Gravity(Vector2.left);
                break;
            case ArcadeGravityDirection.None:
                break;
            default:
                break;
        }

        if (Mode == OnetGame.GameMode.TimeChallenge)
        {
            switch (_ArcadeGravityDirection)
            {
                case ArcadeGravityDirection.Up:
                    Gravity(Vector2.up);
                    break;
                case ArcadeGravityDirection.Down:
                    Gravity(Vector2.down);
                    break;
                case ArcadeGravityDirection.Right:
                    Gravity(Vector2.right);
                    break;
                case ArcadeGravityDirection.Left:
                    Gravity(Vector2.left);
                    break;
                default:
                    break;
            }
        }
    }

    void Gravity(Vector2 direction)
    {
        Vector3 pos;
        foreach (OnetItem obj in onetItems)
        {
            RaycastHit2D _ray = Physics2D.Raycast(obj.transform.position, direction);

            if (_ray)
            {
                // A hit places the tile one spacing back from the hit object along the direction.
                // Example: moving down with a hit at y = 2 and spacing 0.5 gives y = 2.5.
                pos = _ray.collider.gameObject.transform.position
                - new Vector3(distance2items * direction.x, distance2items * direction.y, 0);

                obj.MoveNewPosition(pos);
            }
            else
            {
                pos = obj.transform.position;
                // With no hit the tile goes to the board edge. Up uses minPoint.y, down uses
                // maxPoint.y, right uses maxPoint.x and left uses minPoint.x.
                if (direction == Vector2.up)
                {
                    pos.y = minPoint.y;
                }
                else if (direction == Vector2.down)
                {
                    pos.y = maxPoint.y;
                }
                else if (direction == Vector2.right)
                {
                    pos.x = maxPoint.x;
                }
                else
                {
                    pos.x = minPoint.x;
                }
            }
            obj.MoveNewPosition(pos);
        }
    }

    /// <summary>
    /// Starts ExplosionCo for every tile whose ID equals id, whether it is enabled or not.
    /// </summary>
    public void CheckExplosion(int id, Vector3 pos)
    {
        foreach (OnetItem obj in onetItems)
        {
            if (obj.ID == id)
            {
                StartCoroutine(ExplosionCo(obj));
            }
        }
    }

    IEnumerator ExplosionCo(OnetItem item)
    {
        // Yields once, then skips tiles that were disabled in the meantime and calls Correct(true)
        // on the rest.
        yield return new WaitForSeconds(0);
        if (item.enabled == false) yield break;
        item.Correct(true);
    }
}
