/*
 * Tilts the object in small steps so its up axis follows the ground below. Start records the
 * distance from center to each step marker. Correction casts a ray from center toward every marker
 * and one straight down. It sums the normal of the first hit on layer 8 or 14 in each marker ray's
 * result array, then nudges the rotation about local X and then local Z, keeping a nudge only when
 * it brings the up axis closer to that sum. correctionPause stops the nudging once the object is
 * level and only the upward fallback normal is in use.
 */
using UnityEngine;

public class RotationCorrector : MonoBehaviour {
    
    [SerializeField] private GameObject[] steps;
    private float[] magnitudes;
    private Vector3 calcNormal;
    [SerializeField] private Transform center;
    public bool correctionPause;
    private float rotateLimit = 360;

    // Use this for initialization
    void Start ()
    {
        magnitudes = new float[steps.Length];
        for (int i = 0; i < steps.Length; i++)
        {
            // Used as ray lengths, so each ray reaches no further than its marker.
            magnitudes[i] = Vector3.Distance(steps[i].transform.position, center.position);
        }
    }

    public void Correction()
    {
        calcNormal = new Vector3();
        bool centerHit = false;
        // This 2-unit downward ray only sets centerHit and adds no normal.
        RaycastHit[] hits = Physics.RaycastAll(center.position, -transform.up, 2);
        for(int i = 0; i < hits.Length; i++)
        {
            if(hits[i].transform.gameObject.layer == 8 || hits[i].transform.gameObject.layer == 14)
            {
                centerHit = true;
                break;
            }
        }

        for (int i = 0; i < steps.Length; i++)
        {
            hits = Physics.RaycastAll(center.position, steps[i].transform.position - center.position, magnitudes[i]);
            for(int j = 0; j < hits.Length; j++)
            {
                if (hits[j].transform.gameObject.layer == 8 || hits[j].transform.gameObject.layer == 14)
                {
                    // Normals are summed without normalizing; Vector3.Angle depends only on
                    // direction.
                    calcNormal += hits[j].normal;
                    break;
                }
            }
        }

        // Upright is the fallback only when neither the marker rays nor the down ray hit.
        if (calcNormal == Vector3.zero && !centerHit)
        {
            calcNormal = Vector3.up;
        }
        float angle = 0;
        angle = Vector3.Angle(calcNormal, transform.up);
        Quaternion correctQuaternion = transform.rotation;
        // The step scales with the error, with a floor of 0.3 degrees: an angle of 8 gives 0.5,
        // and an angle of 3 gives 0.1875, which is raised to 0.3.
        float maxLimit = angle / 16;
        if (maxLimit < 0.3f)
        {
            maxLimit = 0.3f;
        }
        float minAngleBorder = 1;
        // Any normal other than exactly up resumes correction after a pause.
        if (calcNormal != Vector3.up)
        {
            correctionPause = false;
        }

        // Errors of 1 degree or less are left alone.
        if (angle > minAngleBorder && !correctionPause)
        {
            // Tries plus one step, then minus one step, about X, and restores the saved rotation
            // if neither lowers the angle. With rotateLimit at 360, the upright test always
            // passes, since Vector3.Angle returns at most 180.
            transform.Rotate(maxLimit, 0, 0);
            float tempAngle = Vector3.Angle(calcNormal, transform.up);
            if (tempAngle < angle && Vector3.Angle(transform.up, Vector3.up) < rotateLimit)
            {
                angle = tempAngle;
                correctQuaternion = transform.rotation;
            }
            else
            {
                transform.rotation = correctQuaternion;
                transform.Rotate(-maxLimit, 0, 0);
                tempAngle = Vector3.Angle(calcNormal, transform.up);
                if (tempAngle < angle && Vector3.Angle(transform.up, Vector3.up) < rotateLimit)
                {
                    angle = tempAngle;
                    correctQuaternion = transform.rotation;
                }
                else
                {
                    transform.rotation = correctQuaternion;
                }
            }

            // The Z trial starts from whatever the X trial kept.
            transform.Rotate(0, 0, maxLimit);
            tempAngle = Vector3.Angle(calcNormal, transform.up);
            if (tempAngle < angle && Vector3.Angle(transform.up, Vector3.up) < rotateLimit)
            {
                angle = tempAngle;
                correctQuaternion = transform.rotation;
            }
            else
            {
                transform.rotation = correctQuaternion;
                transform.Rotate(0, 0, -maxLimit);
                tempAngle = Vector3.Angle(calcNormal, transform.up);
                if (tempAngle < angle && Vector3.Angle(transform.up, Vector3.up) < rotateLimit)
                {
                    angle = tempAngle;
                    correctQuaternion = transform.rotation;
                }
                else
                {
                    transform.rotation = correctQuaternion;
                }
            }
        }
        if (calcNormal == Vector3.up && angle <= minAngleBorder)
        {
            correctionPause = true;
        }
    }
}
