/*
 * A trigger zone tied to one region achievement. When the player enters, it sends REGION_EXPLORED
 * with achieveId and a territory quest event, then destroys itself. On start it waits for Init to
 * finish and removes itself if the player is unauthenticated or the achievement is already
 * complete.
 */
using UnityEngine;
using System.Collections;

public class ExploreRegion : MonoBehaviour {

	public string achieveId;
	// Use this for initialization
	void Start () {
		StartCoroutine(WaitAchieveLoad());
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Managers.playerManager.playerScript.gameObject)
		{
			// The zone stays if achievements are not loaded yet, so a later visit can still count.
			if (Managers.playerManager.gpScript.authenticated && Managers.playerManager.achieveScript.achieves != null)
			{
				
				Managers.playerManager.achieveScript.EventAction(AchievementsEvent.REGION_EXPLORED, achieveId);
				Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.TERRITORY_EXPLORED);
				Destroy(gameObject);
				
			}
		}
	}

	IEnumerator WaitAchieveLoad()
	{
		if (Managers.playerManager.gpScript.authenticated)
		{
			while (!Managers.playerManager.gpScript.authEnd)
			{
				yield return null;
			}
			if (Managers.playerManager.achieveScript.achieves != null)
			{
				if (Managers.playerManager.achieveScript.achieves.ContainsKey(achieveId))
				{
					if (Managers.playerManager.achieveScript.achieves[achieveId].completed)
						Destroy(this.gameObject);
				}
			}
		}
		else
			Destroy(gameObject);
	}
}
