// Stand-in for UnityEngine.NavMeshAgent: while enabled and not stopped it walks its transform
// straight over the ground toward its destination, at speed, until just within stoppingDistance,
// facing the way it walks. Setting a destination starts it again after Stop.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        const float ArriveInside = 0.01f;

        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 target;
        bool hasPath;
        bool stopped;

        public Vector3 destination
        {
            get { return target; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 position)
        {
            target = position;
            hasPath = true;
            stopped = false;
            return true;
        }

        public void Stop()
        {
            stopped = true;
        }

        public void Stop(bool stopUpdates)
        {
            Stop();
        }

        internal void Walk(float deltaTime)
        {
            if (!hasPath || stopped)
            {
                return;
            }
            Vector3 toTarget = target - transform.position;
            toTarget.y = 0f;
            float distance = toTarget.magnitude;
            if (distance <= stoppingDistance)
            {
                return;
            }
            Vector3 direction = toTarget / distance;
            transform.position += direction * Mathf.Min(speed * deltaTime, distance - stoppingDistance + ArriveInside);
            transform.rotation = Quaternion.LookRotation(direction);
        }
    }
}
