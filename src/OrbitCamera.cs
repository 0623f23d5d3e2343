/*
 * Moves this camera toward a target transform, pulling it in front of blocking geometry, and eases
 * its rotation toward the target's. Start launches two endless coroutines: TransparentTree,
 * skipped in winter, and Home. Once a second TransparentTree casts rays along the view and sets a
 * _Cutout value on layer-10 renderers. Renderers the cast no longer reaches get their shared
 * material back. Home runs every frame and places a UI marker at the screen position of the
 * player's house while that house is in front of the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class OrbitCamera : MonoBehaviour {
    public Transform target;
    [SerializeField]
    private Material treeMaterial;
    public float treeHitDistance = 60;
    public float minCroneAlpha = 0.3f;
    public float maxCroneAlpha = 0.4f;
    /// <summary>
    /// Layer-10 objects whose material was changed on the previous pass; they are compared with the
    /// current pass to restore the ones no longer hit.
    /// </summary>
    private List<GameObject> lastHitted;

    void Start () {
        lastHitted = new List<GameObject>();
        if (Managers.seasonManager.curSeason != SeasonManager.Season.WINTER) {
            StartCoroutine("TransparentTree");
        }
        StartCoroutine(Home());
	}

    void FixedUpdate () {
        if (!Managers.playerManager.playerMove.cameraClip) {
            CameraClip();
        } else {
            CameraClip();
        }

        // Moves 30% of the remaining angle per physics step, so the rotation converges on the
        // target's without snapping.
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, 0.3f);
    }

    private IEnumerator TransparentTree() {
        while (true) {
            // Forward cast from the camera: an object hit at distance 15 with treeHitDistance 60
            // gives 1 - 0.25 = 0.75, clamped to maxCroneAlpha 0.4; a hit at 45 gives 0.25, clamped
            // up to 0.3.
            RaycastHit[] hits = Physics.RaycastAll(transform.position, transform.forward, treeHitDistance);
            List<GameObject> curHitted = new List<GameObject>();
            foreach (RaycastHit hit in hits) {
                if (hit.transform.gameObject.layer == 10) {
                    if (!curHitted.Contains(hit.transform.gameObject)) {
                        float cutValue = 1 - hit.distance / treeHitDistance;
                        cutValue = Mathf.Clamp(cutValue, minCroneAlpha, maxCroneAlpha);
                        // Reading Renderer.material gives this renderer its own material instance,
                        // so the change does not reach other objects sharing treeMaterial.
                        hit.transform.gameObject.GetComponent<Renderer>().material.SetFloat("_Cutout", cutValue);
                        curHitted.Add(hit.transform.gameObject);
                    }
                }
            }
            // Reverse cast from the far end back toward the camera; here the distance is measured
            // from the far end, so the formula is not inverted. Objects already set by the forward
            // cast are skipped, so each object gets one value per pass.
            hits = Physics.RaycastAll(transform.position + transform.forward * treeHitDistance, -transform.forward, treeHitDistance);
            foreach (RaycastHit hit in hits) {
                if (hit.transform.gameObject.layer == 10) {
                    if (!curHitted.Contains(hit.transform.gameObject)) {
                        float cutValue = hit.distance / treeHitDistance;
                        cutValue = Mathf.Clamp(cutValue, minCroneAlpha, maxCroneAlpha);
                        hit.transform.gameObject.GetComponent<Renderer>().material.SetFloat("_Cutout", cutValue);
                        curHitted.Add(hit.transform.gameObject);
                    }
                }
            }

            foreach (GameObject lastObj in lastHitted) {
                if (!curHitted.Contains(lastObj)) {
                    // Destroys the per-renderer instance created by .material before
                    // sharedMaterial is reassigned, so only the shared material remains.
                    Destroy(lastObj.GetComponent<Renderer>().material);
                    lastObj.GetComponent<Renderer>().sharedMaterial = treeMaterial;
                }
            }
            // Must come after the restore loop, which still needs the previous pass's list.
            lastHitted = curHitted;

            yield return new WaitForSeconds(1f);
        }
    }

    private void CameraClip() {
        // Ray from the player's center toward the target, exactly as long as the gap between them,
        // so only geometry between the player and the desired camera spot counts.
        RaycastHit[] hits = Physics.RaycastAll(Managers.playerManager.playerScript.center.position, target.position - Managers.playerManager.playerScript.center.position, Vector3.Distance(target.position, Managers.playerManager.playerScript.center.position));
        if (hits.Length != 0) {
            for (int i = 0; i < hits.Length; i++) {
                // RaycastAll returns hits in no guaranteed order, so the first entry on layer 8 or
                // 14 that is not the player is used, not necessarily the nearest.
                if (hits[i].transform.gameObject != Managers.playerManager.playerScript.gameObject && (hits[i].transform.gameObject.layer == 8 || hits[i].transform.gameObject.layer == 14)) {
                    Vector3 newPos = Vector3.Lerp(transform.position, hits[i].point, 0.3f);
                    // The camera moves 30% of the way toward the blocking point, then 0.3 units
                    // along the target's forward, pulling it in front of the obstacle.
                    transform.position = newPos + target.forward * 0.3f;
                    return;
                }
            }
        }
        // With nothing in the way, the camera closes 30% of the remaining distance to the target
        // each physics step.
        transform.position = Vector3.Lerp(transform.position, target.position, 0.3f);
        
    }

    private IEnumerator Home() {
        while (true) {
            if (Managers.windowManager.windowGameObject.gameObject.activeSelf && !Managers.playerManager.insideHouse) {
                House curHouse = Managers.playerManager.house;
                if (curHouse != null) {
                    // An angle below 90 degrees between the player's forward and the direction to
                    // the house means the house lies ahead of the player; otherwise the marker is
                    // hidden.
                    if (Vector3.Angle(Managers.playerManager.playerScript.gameObject.transform.forward, curHouse.gameObject.transform.position - Managers.playerManager.playerScript.gameObject.transform.position) < 90) {
                        Managers.windowManager.homeImage.gameObject.SetActive(true);
                        // Managers.helpVector2 and helpVector3 are shared scratch vectors, written
                        // and read within this step.
                        Managers.helpVector2 = Camera.main.WorldToScreenPoint(curHouse.gameObject.transform.position);
                        // Clamps the screen point to the game's window so the marker stays on
                        // screen when the house projects past the edges.
                        Managers.helpVector3.Set(Mathf.Clamp(Managers.helpVector2.x, 0, Screen.width), Mathf.Clamp(Managers.helpVector2.y, 0, Screen.height), 0);
                        Managers.windowManager.homeImage.rectTransform.position = Managers.helpVector3;
                    } else {
                        Managers.windowManager.homeImage.gameObject.SetActive(false);
                    }
                } else {
                    Managers.windowManager.homeImage.gameObject.SetActive(false);
                }
            } else {
                Managers.windowManager.homeImage.gameObject.SetActive(false);
            }
            yield return null;
        }
    }
}
