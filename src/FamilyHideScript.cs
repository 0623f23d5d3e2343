/*
 * Hides the family character's skinned mesh, animator and icon while the player is beyond
 * itemSpawnRadius, and shows them again when the player comes back in range.
 */
using UnityEngine;
using System.Collections;

public class FamilyHideScript : MonoBehaviour {
	
	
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
			// Checked once per second rather than every frame.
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
