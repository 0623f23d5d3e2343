/*
 * Quest contract: setup, progress counters, completion test, event intake through EventAction, and
 * cancellation.
 */
using UnityEngine;

public interface IQuest{

    void Init();
    bool completed { get; }
    int helpImageId { get; }
    int curQuestProgress { get;  set; }
    int neededQuestProgress { get;  set; }    
    bool IsSatisfies();
    void EventAction(QuestEvent e, int value1, int value2);
    void Cancel();

}
