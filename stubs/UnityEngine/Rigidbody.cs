// Stand-in for UnityEngine.Rigidbody: a body that is not kinematic falls under Physics.gravity and
// is pushed by AddForce; a kinematic one stays where its transform puts it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        const float ForceStep = 0.02f;

        public bool isKinematic;
        public bool freezeRotation;
        Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity += force * ForceStep;
        }

        internal void Move(float deltaTime)
        {
            if (isKinematic)
            {
                velocity = Vector3.zero;
                return;
            }
            velocity += Physics.gravity * deltaTime;
            transform.position += velocity * deltaTime;
        }
    }
}
