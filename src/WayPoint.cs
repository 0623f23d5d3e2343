/*
 * Holds a single inspector-settable flag, stopHere, which defaults to true.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
    public bool stopHere = true;

    public WayPoint() {
    }
}
