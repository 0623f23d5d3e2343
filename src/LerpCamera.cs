/*
 * Switches the view from the player camera to this object's camera and slides it along a straight
 * line between two transforms while it keeps facing a target. Update turns key presses into a Play
 * toggle and into the direction and pause flags. Play swaps the enabled cameras, hides or shows
 * the UI canvas through its alpha, and starts or stops the coroutine. The coroutine reads the
 * flags again on every step, so they take effect mid-move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LerpCamera : MonoBehaviour {
    public float lerpInterval = 3f;
    public float framesPerSec = 30f;
    private Camera lerpCamera;
    private Camera playerCamera;
    public Transform startPos;
    public Transform endPos;
    public Transform lookAtObj;
    [HideInInspector]
    public float lerpCooldown;
    [HideInInspector]
    public bool isActive = false;
    [HideInInspector]
    public float curLerp = 0;
    public KeyCode keyToEnable = KeyCode.C;
    public KeyCode keyToForward = KeyCode.B;
    public KeyCode keyToBackward = KeyCode.N;
    public KeyCode keyToPause = KeyCode.M;
    private CanvasGroup canvasGroup;
    public bool isForward = true;
    public bool isPaused = false;

    /// <summary>
    /// Needs a scene object named "Main Camera" and a CanvasGroup on the window manager's canvas,
    /// or these lookups fail before Play can run.
    /// </summary>
    void Start () {
        lerpCamera = GetComponent<Camera>();
        playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        canvasGroup = Managers.windowManager.canvas.gameObject.GetComponent<CanvasGroup>();
    }


    void Update () {
        if (Input.GetKeyDown(keyToEnable)) Play();
        if (Input.GetKeyDown(keyToForward)) isForward = true;
        if (Input.GetKeyDown(keyToBackward)) isForward = false;
        if (Input.GetKeyDown(keyToPause)) isPaused = !isPaused;
    }

    public void Play() {
        if (!isActive) {
            // Alpha 0 hides the UI while the path camera is shown; the else branch restores it to
            // 1.
            canvasGroup.alpha = 0;
            lerpCamera.enabled = true;
            playerCamera.enabled = false;
            StartCoroutine(LerpingCamera());
            isActive = true;
        } else {
            // Stopping every coroutine on this component ends the endless LerpingCamera loop,
            // which has no exit of its own.
            StopAllCoroutines();
            canvasGroup.alpha = 1;
            lerpCamera.enabled = false;
            playerCamera.enabled = true;
            isActive = false;
        }
    }

    private IEnumerator LerpingCamera() {
        float frameTime = 1 / framesPerSec;
        // With the defaults, frameTime = 1/30 ≈ 0.033 s and lerpInc = 0.033/3 ≈ 0.011, so a full
        // pass takes about 90 steps, roughly 3 seconds.
        float lerpInc = frameTime / lerpInterval;
        
        while (true) {
            if (!isPaused) {
                if (isForward) {
                    // Once the camera sits exactly on the end point, curLerp stops growing; the
                    // clamp keeps it in 0..1 anyway.
                    if (lerpCamera.transform.position != endPos.position) {
                        curLerp = Mathf.Clamp(curLerp + lerpInc, 0, 1);
                    }
                } else {
                    if (lerpCamera.transform.position != startPos.position) {
                        curLerp = Mathf.Clamp(curLerp - lerpInc, 0, 1);
                    }
                }
                lerpCamera.transform.position = Vector3.Lerp(startPos.position, endPos.position, curLerp);
                lerpCamera.transform.LookAt(lookAtObj);
            }
            yield return new WaitForSeconds(frameTime);
        }
    }
}
