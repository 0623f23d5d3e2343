/*
 * Runs a pickable item's life cycle as a chain of coroutines, each starting the next. Start waits
 * for item data to load, then Activate enters DISABLED, where the item shrinks away and waits near
 * the player for a chance to reappear. Spawning grows it back at its spawn point. Idle watches for
 * the player moving out of range, which sends the item back to DISABLED. Pick, ChildPick and Drop
 * move the item between slots, and Respawn returns a used item to the cycle after spawnInterval.
 * Changing the state field ends the current loop.
 */
using UnityEngine;
using System.Collections;

public class ItemScript : MonoBehaviour, IPickeable {
    public enum ItemState
    {
        IDLE, //idle and wait
        SPAWNING, 
        DISABLED,
    }

    /// <summary>
    /// Ids below 10 count as food that a house stores, and they use foodChanceInc when spawning.
    /// The others use branchChanceInc.
    /// </summary>
    public enum ItemResource { BERRY = 0, MUSHROOM = 1, CORN = 2, BAD_FOOD = 10, BRANCH = 11 }

    [HideInInspector]
    public MeshRenderer _mesh;
    private BoxCollider _collider;
    private float baseScale;
    private Vector3 spawnCenter;
    private Vector3 spawnRot;
    private ItemState state;
    public Vector3 pickRotateOverride = new Vector3(0, 0, 0);
    public float pickScale = 1.0f;
    public ItemResource itemId;
    public bool respawned;
    public float spawnChance = 0.5f;
    public float spawnInterval = 10.0f;
    [HideInInspector]
    public int maxSpawnDelayed = 5;
    /// <summary>
    /// quality is what a branch adds to nest durability and is sent as its quest event value.
    /// points is what a food adds to a house's stock.
    /// </summary>
    public int quality = 10;    //for nest building
    public int points = 10;
    public bool isFood = true;

    /// <summary>
    /// A buried item that still exists is handed to a snow heap found under the same parent, which
    /// hides the item until it is dug out. Without a heap, the item activates normally.
    /// </summary>
    public bool isBurried;      //for snow heap
    public bool isExisted = true;

    void Start() 
    {
        baseScale = transform.localScale.x;
        spawnCenter = transform.position;
        spawnRot = transform.eulerAngles;
        _mesh = GetComponentInChildren<MeshRenderer>();
        _collider = GetComponent<BoxCollider>();
        if (_collider == null) {
            _collider = GetComponentInChildren<BoxCollider>();
        }
        StartCoroutine(WaitForLoad());
    }

    IEnumerator WaitForLoad ()
    {
        _mesh.enabled = false;
        while (!Managers.itemManager.dataLoadComplete) {
            yield return new WaitForSeconds(0.1f);
        }
        _mesh.enabled = true;
        
        if (isBurried && isExisted) {
            SnowHeapScript snowHeap = transform.parent.GetComponentInChildren<SnowHeapScript>();
            if (snowHeap != null) {
                snowHeap.Activate(gameObject);
            }
            else {
                Activate();
            }
        }
        else {
            Activate();
        }
    }

    public void Activate ()
    {
        state = ItemState.DISABLED;
        StartCoroutine(Disabled());
    }

    /// <summary>
    /// pause delays the spawn checks after shrinking. eating starts the shrink from the child's
    /// pick scale with a 0.01 step instead of 0.05, so the shrink is slower.
    /// </summary>
    IEnumerator Disabled (float pause = 0.0f, bool eating = false) {
        float scale = baseScale;
        _collider.enabled = false;
        float inc = 0.05f;
        if (eating) {
            scale = Managers.childManager.childPickScale;
            inc = 0.01f;
        }

        if (_mesh.enabled) 
        {
            while (scale > 0) {
                scale -= inc;
                if (scale < 0.0f) {
                    scale = 0.0f;
                }
                Managers.helpVector3.x = scale; Managers.helpVector3.y = scale; Managers.helpVector3.z = scale;
                transform.localScale = Managers.helpVector3;
                yield return new WaitForSeconds(0.01f);
            }
        }
        _mesh.enabled = false;

        if (pause != 0) {
            yield return new WaitForSeconds(pause);
        }

        // Each check within itemSpawnRadius rolls against spawnChance plus the food or branch
        // bonus. Example: 0.5 plus 0.1 respawns on a roll below 0.6. Otherwise the item waits
        // spawnInterval and then the 1 s pause before trying again.
        while (state == ItemState.DISABLED) 
        {
            float distance = Vector3.Distance(spawnCenter, Managers.playerManager.playerScript.transform.position);
            if (distance < Managers.playerManager.itemSpawnRadius) {
                bool testChange = Random.Range(0.0f, 1.0f) < spawnChance + ((int)itemId < 10 ? Managers.playerManager.foodChanceInc : Managers.playerManager.branchChanceInc);
                // In the seasonScenes[1] scene, food skips the roll and always returns. If it was
                // used up, the coroutine stops instead and the item stays hidden.
                if (isFood && Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[1]) {
                    if (!isExisted) yield break; 
                    respawned = true;
                    state = ItemState.SPAWNING;
                    StartCoroutine(Spawning());
                    yield break;
                }
                if (respawned || testChange) {
                    respawned = true;
                    state = ItemState.SPAWNING;
                    StartCoroutine(Spawning());
                    yield break;
                }
                else {
                    yield return new WaitForSeconds(spawnInterval);
                }
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    IEnumerator Spawning () 
    {   
        transform.localScale = Vector3.zero;
        _mesh.enabled = true;
        transform.position = spawnCenter;
        transform.eulerAngles = spawnRot;

        float scale = 0.0f;

        // Growth adds 0.05 every 0.01 s, and the collider comes back only after growth ends.
        while (scale < baseScale) {
            scale += 0.05f;
            Managers.helpVector3.x = scale; Managers.helpVector3.y = scale; Managers.helpVector3.z = scale;
            transform.localScale = Managers.helpVector3;
            yield return new WaitForSeconds(0.01f);
        }
        _collider.enabled = true;
        state = ItemState.IDLE;
        StartCoroutine("Idle");
        yield break;
    }

    IEnumerator Idle ()
    {
        while (state == ItemState.IDLE) {
            float distance = Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position);
            // Distance is measured from the item's current position. Moving out of range clears
            // respawned, so the next return needs a fresh roll.
            if (distance > Managers.playerManager.itemSpawnRadius) {
                if (transform.position != spawnCenter) {
                    respawned = false;
                }
                respawned = false;
                state = ItemState.DISABLED;
                StartCoroutine(Disabled());
                yield break;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void Respawn (bool eating = false) {
        // Marks the item as used up and not respawned, then hides it and waits spawnInterval
        // before the spawn checks resume.
        isExisted = false;
        respawned = false;
        transform.SetParent(Managers.playerManager.slotToDrop.transform);
        state = ItemState.DISABLED;
        StartCoroutine(Disabled(spawnInterval, eating));
    }

    public void Pick() 
    {
        _collider.enabled = false;
        transform.SetParent(Managers.playerManager.slotToPick.transform);
        transform.position = Managers.playerManager.slotToPick.transform.position;
        transform.eulerAngles = pickRotateOverride;
        Managers.helpVector3.x = pickScale; Managers.helpVector3.y = pickScale; Managers.helpVector3.z = pickScale;
        transform.localScale = Managers.helpVector3;
    }

    public void ChildPick ()
    {       
        _collider.enabled = false;
        transform.SetParent(Managers.childManager.slotToPick.transform);
        transform.position = Managers.childManager.slotToPick.transform.position;
        transform.eulerAngles = pickRotateOverride;
        Managers.helpVector3.x = Managers.childManager.childPickScale; Managers.helpVector3.y = Managers.childManager.childPickScale; Managers.helpVector3.z = Managers.childManager.childPickScale;
        transform.localScale = Managers.helpVector3;
    }

    public void Drop()
    {
        _collider.enabled = true;
        transform.SetParent(Managers.playerManager.slotToDrop.transform);
        transform.position = Managers.playerManager.playerScript.transform.position + Managers.playerManager.playerScript.transform.up*0.1f;
        transform.localScale = Vector3.one * baseScale;
    }
}
