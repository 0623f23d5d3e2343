/*
 * Init fills questHelpers with the IQuest component of each object in questHelpersObj, index for
 * index, and caches this object's QuestSpawner; both stay null until Init runs.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour 
{
    [SerializeField] public GameObject[] questPrefabs;
    [SerializeField] private GameObject[] questHelpersObj;
    public IQuest[] questHelpers;
    [HideInInspector] public QuestSpawner questSpawner;

    public void Init()
    {
        questHelpers = new IQuest[questHelpersObj.Length];
        for (int i = 0; i < questHelpersObj.Length; i++)
        {
            questHelpers[i] = questHelpersObj[i].GetComponent<IQuest>();
        }
        questSpawner = GetComponent<QuestSpawner>();
    }
}
