// Stand-in for UnityEngine.AI (NavMesh, NavMeshAgent, NavMeshHit, NavMeshPath): a flat world where every point is walkable.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public class NavMeshPath
    {
        internal Vector3 end;
        internal bool valid;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // Every point is on the mesh: the nearest mesh point is the point itself.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    // Walks straight across the ground plane (its own height) to its path's end at `speed`, stopping at `stoppingDistance`.
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool hasPath { get; private set; }
        public bool pathPending { get { return false; } }
        public Vector3 velocity { get; private set; }

        // Straight-line distance to the path's end on the ground plane; 0 without a path.
        public float remainingDistance { get { return hasPath ? Flat(target - transform.position).magnitude : 0f; } }

        static Vector3 Flat(Vector3 v) { v.y = 0f; return v; }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.end = targetPosition;
            path.valid = true;
            return true;
        }

        public bool SetPath(NavMeshPath path)
        {
            if (path == null || !path.valid) return false;
            target = path.end;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        void Update()
        {
            if (!hasPath) { velocity = Vector3.zero; return; }
            float dt = Time.deltaTime;
            Vector3 d = Flat(target - transform.position);
            float dist = d.magnitude;
            float step = Mathf.Clamp(speed * dt, 0f, System.Math.Max(0f, dist - stoppingDistance));
            velocity = Vector3.zero;
            if (step > 0f)
            {
                Vector3 dir = d * (1f / dist);
                transform.position = transform.position + dir * step;
                transform.forward = dir;
                velocity = dir * (step / dt);
            }
            // Arrived: within the stopping distance, the path is done.
            if (dist - step <= stoppingDistance + 0.01f) ResetPath();
        }
    }
}
