/*
 * Saves and restores the item, child and season managers' state as one BinaryFormatter file under
 * Application.persistentDataPath. Init deletes the file first if clearSave is set, then loads it.
 * Only a load that ends without an exception sets dataLoadComplete, and that flag gates the saves
 * on quit and pause. LoadData gives each manager its section, or null when the file could not be
 * read, and calls SeasonManager.LoadDataFail when there is no file.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// One field per manager; each section type must itself be serializable for BinaryFormatter.
    /// </summary>
    [System.Serializable]
    public class SaveDataClass
    {
        public ItemManager.SaveDataClass itemManagerData;
        public ChildManager.SaveDataClass childManagerData;
        public SeasonManager.SaveDataClass seasonManagerData;

        public SaveDataClass()
        {

        }
    }

    /// <summary>
    /// Resolves only types whose assembly is the one holding SaveManager or the core library that
    /// holds System.Object. Any other assembly name throws SerializationException, which LoadData
    /// catches as a failed load.
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            string name = new AssemblyName(assemblyName).Name;
            if (name != typeof(SaveManager).Assembly.GetName().Name && name != typeof(object).Assembly.GetName().Name)
            {
                throw new SerializationException("Unexpected type in save data: " + typeName);
            }
            return System.Type.GetType(typeName + ", " + assemblyName);
        }
    }

    public bool dataLoadComplete;
    public bool clearSave;

    public void Init()
    {
        try
        {
            // Deleting first sends LoadData into its no-file branch.
            if (clearSave)
            {
                ClearSave();
            }
           LoadData();
            dataLoadComplete = true;
        }
        catch(System.Exception ex)
        {
            // The error is appended to the menu's error text, and dataLoadComplete stays false.
            Text textObj = Managers.windowManager.windowMenu.errorText;
            textObj.text += ex.Message + " SaveManager.cs line: 20 - 23";
        }
    }

    public void SaveData()
    {
        SaveDataClass saveData = new SaveDataClass();
        saveData.itemManagerData = Managers.itemManager.SaveData();
        saveData.childManagerData = Managers.childManager.SaveData();
        saveData.seasonManagerData = Managers.seasonManager.SaveData();


        BinaryFormatter formatter = new BinaryFormatter();
        // FileMode.Create replaces any existing file.
        Stream stream = File.Open(Application.persistentDataPath + "ManagersData.dat", FileMode.Create);
        formatter.Serialize(stream, saveData);
        stream.Close();
    }
    private void LoadData()
    {
        if (File.Exists(Application.persistentDataPath + "ManagersData.dat"))
        {
            // If deserializing fails, this empty instance remains, and every manager receives
            // null.
            SaveDataClass saveData = new SaveDataClass();
            System.Exception loadError = null;

            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new SaveDataBinder();
                using (Stream stream = File.Open(Application.persistentDataPath + "ManagersData.dat", FileMode.Open))
                {
                    saveData = (SaveDataClass)formatter.Deserialize(stream);
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message + " SaveManager.cs LoadData()");
                loadError = ex;
            }
            Managers.itemManager.LoadData(saveData.itemManagerData);
            Managers.childManager.LoadData(saveData.childManagerData);
            Managers.seasonManager.LoadData(saveData.seasonManagerData);
          
            // The managers run on their defaults, but the unreadable file is kept: Init shows the
            // error and leaves dataLoadComplete false, so no save overwrites it.
            if (loadError != null) throw loadError;
        }
        else
        {
            // With no file, the season manager may derive its progress from the player's own save.
            Managers.seasonManager.LoadDataFail();
        }
    }

    private void ClearSave()
    {
        if (File.Exists(Application.persistentDataPath + "ManagersData.dat"))
        {
            File.Delete(Application.persistentDataPath + "ManagersData.dat");
        }
    }

    private void OnApplicationQuit()
    {
        if (dataLoadComplete)
        {
            SaveData();
        }
    }

    /// <summary>
    /// Unity calls this both when pausing and when resuming, and both calls save.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (dataLoadComplete)
        {
            SaveData();
        }
    }
}
