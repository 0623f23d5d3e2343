/*
 * Hides the winter family's skinned mesh, animator and icon while the player is beyond
 * itemSpawnRadius, checking once per second, and re-enables them when the player returns.
 */
using UnityEngine;
using System.Collections;

public class HouseWinterFamily : MonoBehaviour {
	
	private SkinnedMeshRenderer _mesh;
	private Animator _animator;
	private MeshRenderer iconMesh;


	void Start() 
	{
		_mesh = GetComponentInChildren<SkinnedMeshRenderer>();
		_animator = GetComponent<Animator>();
		iconMesh = GetComponentInChildren<MeshRenderer>();
		StartCoroutine(Idle());
	}

	IEnumerator Idle()
	{
		while (true)
		{
			float distance = Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position);

			if (distance > Managers.playerManager.itemSpawnRadius)
			{
				_mesh.enabled = false;
				_animator.enabled = false;
				iconMesh.enabled = false;


			}
			else
			{
				// The mesh's enabled state serves as the flag for all three components.
				if (!_mesh.enabled)
				{
					_mesh.enabled = true;
					_animator.enabled = true;
					iconMesh.enabled = true;

				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

}
