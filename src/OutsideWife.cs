/*
 * Hides the wife's skinned mesh and animator while the player is farther than itemSpawnRadius,
 * rechecking once per second, and re-enables both when the player comes back in range.
 */
using UnityEngine;
using System.Collections;

public class OutsideWife : MonoBehaviour {

	private SkinnedMeshRenderer _mesh;
	private Animator _animator;

	// Use this for initialization
	void Start () {
		_mesh = GetComponentInChildren<SkinnedMeshRenderer>();
		_animator = GetComponent<Animator>();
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
			}
			else
			{
				// The mesh's enabled state serves as the flag for both components.
				if (!_mesh.enabled)
				{
					_mesh.enabled = true;
					_animator.enabled = true;
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}
}
