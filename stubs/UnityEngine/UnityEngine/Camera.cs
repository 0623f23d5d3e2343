// Stand-in for UnityEngine.Camera: finds the main camera and projects world points to the screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal const float fieldOfView = 60f;   // vertical, degrees

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Host.FindAll<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        // Pinhole projection onto Screen.width x Screen.height pixels; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height * 0.5f / (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = p.z == 0f ? 1e-6f : p.z;
            return new Vector3(Screen.width * 0.5f + p.x * f / z, Screen.height * 0.5f + p.y * f / z, p.z);
        }
    }
}
