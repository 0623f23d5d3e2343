/*
 * An ice corn collectible that starts hidden and non-collidable until the item manager finishes
 * loading. It then hands itself to a snow heap under the same parent when buried, activates
 * directly otherwise, or deactivates if already picked. IdleHalo measures the player distance into
 * a shared field and toggles the halo. Idle reuses that distance to toggle the mesh.
 */
using UnityEngine;
using System.Collections;

public class IceCornScript : MonoBehaviour {
	

	private MeshRenderer _mesh;
	private Behaviour _halo;
	private Collider _collider;
	public bool isPicked;
	public bool isBurried;
	public int spawnRadius = 120;
	/// <summary>
	/// Starts at float.MaxValue so that Idle keeps the mesh hidden until IdleHalo has measured
	/// once.
	/// </summary>
	private float distance = float.MaxValue;

	void OnTriggerEnter(Collider other)	
	{
		if (other.gameObject == Managers.playerManager.playerScript.gameObject)
		{
			Managers.soundManager.PlayAudioClip(SoundIndex.COLLECT_GOLDCORN);

			Managers.playerManager.playerScript.iceCornParticle.Play();
			// Incremented before the ICE_CORN event because IceCornAchieve compares curIceCorns
			// with maxIceCorns.
			Managers.itemManager.curIceCorns++;
			Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.ICE_CORN_FINDED);
			Managers.playerManager.achieveScript.EventAction(AchievementsEvent.ICE_CORN);
			Managers.playerManager.ExpGain(Managers.playerManager.expForGoldCorn);
			isPicked = true;
			gameObject.SetActive(false);

		}


	}
	void Start() {
		_mesh = GetComponent<MeshRenderer>();
		_halo = GetComponent("Halo") as Behaviour;
		_mesh.enabled = false;

		_collider = GetComponent<Collider>();
		// Keeps the corn from being picked up before loading decides its state.
		_collider.enabled = false;
		StartCoroutine(WaitForLoad());

	}


	IEnumerator WaitForLoad()
	{
		while (!Managers.itemManager.dataLoadComplete)
		{
			yield return new WaitForSeconds(0.1f);
		}
		if (isBurried && !isPicked)
		{
			// Only the first snow heap found among the parent's children is used. With none, the
			// corn activates at once.
			SnowHeapScript snowHeap = transform.parent.GetComponentInChildren<SnowHeapScript>();
			if (snowHeap != null)
			{
				StartCoroutine(IdleHalo());
				snowHeap.Activate(gameObject);
			}
			else
			{
				StartCoroutine(IdleHalo());
				Activate();
			}
		}
		else if (!isPicked)
		{
			StartCoroutine(IdleHalo());
			Activate();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Enables pickup and starts the mesh loop. Each call starts another Idle loop.
	/// </summary>
	public void Activate()
	{
		_collider.enabled = true;
		StartCoroutine(Idle());
	}

	IEnumerator Idle()
	{
		while (true)
		{
			

			if (distance > spawnRadius)
			{
				_mesh.enabled = false;

			}
			else
			{
				if (!_mesh.enabled)
				{
					_mesh.enabled = true;

				}
			}
			yield return new WaitForSeconds(1f);
		}
	}
	IEnumerator IdleHalo()
	{
		while (true)
		{
			distance = Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position);

			if (distance > spawnRadius)
			{
				_halo.enabled = false;

			}
			else
			{
				if (!_halo.enabled)
				{
					_halo.enabled = true;

				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

}
