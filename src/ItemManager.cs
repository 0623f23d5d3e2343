using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the ice acorn and digging counts and, for the winter scene (seasonScenes[1]), which ice
/// acorns were picked and which items were taken. Those flags are kept by scene order, the order of
/// the objects under "Items", and put back into the objects when the scene loads, before they start.
/// </summary>
public class ItemManager : MonoBehaviour
{
    [System.Serializable]
    public class SaveDataClass
    {
        public int curIceCorns;
        public int curDigged;
        public bool[] iceCornPicked;
        public bool[] itemTaken;

        public SaveDataClass()
        {

        }
    }

    public int curIceCorns;
    public int maxIceCorns = 20;
    public int curDigged;
    /// <summary>
    /// Items and ice acorns stay hidden until this is set; it is set on every scene load, once the
    /// flags are applied.
    /// </summary>
    [HideInInspector] public bool dataLoadComplete;

    private bool[] iceCornPicked;
    private bool[] itemTaken;
    private List<IceCornScript> iceCorns = new List<IceCornScript>();
    private List<ItemScript> items = new List<ItemScript>();

    public void Init()
    {
        SceneManager.sceneLoaded += Load;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= Load;
    }

    public void Load(Scene scene, LoadSceneMode m)
    {
        // The objects are listed now, before any of them is picked up and moved to another parent.
        iceCorns.Clear();
        items.Clear();
        GameObject itemsObj = GameObject.Find("Items");
        if (scene.name == Managers.seasonManager.seasonScenes[1] && itemsObj != null)
        {
            itemsObj.transform.GetComponentsInChildren(true, iceCorns);
            itemsObj.transform.GetComponentsInChildren(true, items);
            for (int i = 0; iceCornPicked != null && i < iceCornPicked.Length && i < iceCorns.Count; i++)
            {
                iceCorns[i].isPicked = iceCornPicked[i];
            }
            for (int i = 0; itemTaken != null && i < itemTaken.Length && i < items.Count; i++)
            {
                items[i].isExisted = !itemTaken[i];
            }
        }
        dataLoadComplete = true;
    }

    #region DATA_SAVE_LOAD
    public SaveDataClass SaveData()
    {
        // In the winter scene the flags are read back from its objects first.
        if (iceCorns.Count > 0)
        {
            if (iceCornPicked == null || iceCornPicked.Length != iceCorns.Count)
                iceCornPicked = new bool[iceCorns.Count];
            for (int i = 0; i < iceCorns.Count; i++)
            {
                if (iceCorns[i] != null) iceCornPicked[i] = iceCorns[i].isPicked;
            }
        }
        if (items.Count > 0)
        {
            if (itemTaken == null || itemTaken.Length != items.Count)
                itemTaken = new bool[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null) itemTaken[i] = !items[i].isExisted;
            }
        }
        return new SaveDataClass {
            curIceCorns = curIceCorns,
            curDigged = curDigged,
            iceCornPicked = iceCornPicked,
            itemTaken = itemTaken
        };
    }

    public void LoadData(SaveDataClass data)
    {
        // A null block from a failed read keeps the defaults.
        if (data != null)
        {
            curIceCorns = data.curIceCorns;
            curDigged = data.curDigged;
            iceCornPicked = data.iceCornPicked;
            itemTaken = data.itemTaken;
        }
    }
    #endregion DATA_SAVE_LOAD
}
