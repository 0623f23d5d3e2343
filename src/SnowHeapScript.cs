/*
 * Keeps a buried object under a snow mound until the player digs it out. Awake turns the colliders
 * and mesh off. Activate stores the object, hides it if it is an item and shows the mound.
 * Entering the trigger records this heap on the player and sets the SNOW_HEAP special button.
 * Deactivate starts Disable, which reveals the object, sinks the mound over diggingSpeed seconds
 * and then destroys this object.
 */
using UnityEngine;
using System.Collections;

public class SnowHeapScript : MonoBehaviour {
	private Collider[] _colliders;
	private MeshRenderer _mesh;
	private GameObject diggedObj = null;
	
	void Awake ()
	{
		_colliders = GetComponentsInChildren<Collider>();
		_mesh = GetComponentInChildren<MeshRenderer>();
		for (int i = 0; i < _colliders.Length; i++) 
		{
			_colliders[i].enabled = false;
		}
		_mesh.enabled = false;
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject == Managers.playerManager.playerScript.gameObject) {
			Managers.playerManager.playerScript.snowHeap = this;
			Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[7];
			Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.SNOW_HEAP;
			Managers.windowManager.specialButton.SetActive(true);
		}
		
		return; 
	}
	
	void OnTriggerExit(Collider other) {
		if (other.gameObject == Managers.playerManager.playerScript.gameObject 
		    && Managers.playerManager.playerScript.snowHeap != null
		    && Managers.playerManager.playerScript.snowHeap == this) {
			Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DISABLE;
			Managers.windowManager.specialButton.SetActive(false);
		}
	}

	IEnumerator Disable ()
    {
	    float scale = transform.localScale.x;

	    for (int i = 0; i < _colliders.Length; i++) 
	    {
			    _colliders[i].enabled = true;
	    }

		Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DISABLE;
		Managers.windowManager.specialButton.SetActive(false);
		
		float inc = 0.01f;
		if (diggedObj.GetComponent<ItemScript>() != null) {
			diggedObj.SetActive(true);
		}
		
		// An object that carries IceCornScript is also started through its own Activate.
		IceCornScript iceScript = diggedObj.GetComponent<IceCornScript>();
		if ( iceScript != null) {
			iceScript.Activate();
		}
		
		// Each step assumes one frame at the current deltaTime, and the mound sinks twice its
		// scale over diggingSpeed seconds. Example: scale 1 and 2 s at 0.02 s per frame gives 2 /
		// (2 / 0.02) = 0.02 per step.
		inc = transform.localScale.x*2/(Managers.playerManager.diggingSpeed/Time.deltaTime);
		
		Vector3 helpVect = Vector3.up*inc;
		float curDiggingTime = 0.0f;
		if (_mesh.enabled) 
		{
			while (curDiggingTime < Managers.playerManager.diggingSpeed) {
				transform.position -= helpVect;
				curDiggingTime = curDiggingTime + Time.deltaTime;
					yield return new WaitForSeconds(Time.deltaTime);
			}
		}

	    _mesh.enabled = false;
        for (int i = 0; i < _colliders.Length; i++) 
	    {
			    _colliders[i].enabled = false;
	    }
        this.enabled = false;
        Destroy(gameObject);
    }

    public void Deactivate () {
        StartCoroutine(Disable ());
    }

	public void Activate (GameObject obj) {
		diggedObj = obj;
		if (diggedObj.GetComponent<ItemScript>() != null) {
			diggedObj.SetActive(false);
		}
		for (int i = 0; i < _colliders.Length; i++) 
		{
			_colliders[i].enabled = true;
		}
		_mesh.enabled = true;
	}
}
