// Stand-in for the Unity engine: NavMeshAgent holds its destination and speed and steps straight toward the
// destination each frame; there is no navigation mesh. Named both as UnityEngine.NavMeshAgent and UnityEngine.AI.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool updatePosition = true, updateRotation = true, isStopped;
        Vector3 target;
        bool hasTarget;

        public Vector3 destination
        {
            get { return hasTarget ? target : transform.position; }
            set { SetDestination(value); }
        }

        public Vector3 desiredVelocity
        {
            get
            {
                if (!hasTarget || isStopped) return Vector3.zero;
                Vector3 to = target - transform.position;
                return to.magnitude <= stoppingDistance ? Vector3.zero : to.normalized * speed;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasTarget = true;
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            return true;
        }

        internal void Step()
        {
            if (enabled && updatePosition) transform.position += desiredVelocity * Time.deltaTime;
        }
    }

}

namespace UnityEngine
{
    public class NavMeshAgent : AI.NavMeshAgent { }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }
}
