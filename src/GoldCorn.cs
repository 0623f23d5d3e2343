/*
 * A collectible gold corn. It hides its mesh and halo while the player is beyond spawnRadius,
 * checking once per second. On player contact it plays sound and particles, increments the gold
 * count, notifies achievements and quests, grants experience and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class GoldCorn : MonoBehaviour {

	private MeshRenderer _mesh;
	private Behaviour _halo;
    public int cornId;
    public bool isPiked;
	public int spawnRadius = 120;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Managers.playerManager.playerScript.gameObject)
		{
			Managers.soundManager.PlayAudioClip(SoundIndex.COLLECT_GOLDCORN);
			
			Managers.playerManager.playerScript.goldCornParticle.Play();			
			// Incremented before the achievement event because GoldCornsAchieve reads
			// curGoldCorns.
			Managers.playerManager.curGoldCorns++;
			Managers.playerManager.achieveScript.EventAction(AchievementsEvent.GOLD_CORN);
			Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.GOLD_CORN_FINDED);
			Managers.playerManager.ExpGain(Managers.playerManager.expForGoldCorn);
			isPiked = true;
			gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		_mesh = GetComponent<MeshRenderer>();
		// The halo is found by its component name, and the as cast leaves null if it is absent.
		_halo = GetComponent("Halo") as Behaviour;
		StartCoroutine(Idle());
	}
	
	IEnumerator Idle()
	{
		while (true)
		{
			float distance = Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position);
			if (distance > spawnRadius)
			{
				_mesh.enabled = false;
				_halo.enabled = false;
			}
			else
			{
				if (!_mesh.enabled)
				{
					_mesh.enabled = true;
					_halo.enabled = true;
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}


}
