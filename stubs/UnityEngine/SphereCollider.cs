// Stand-in for UnityEngine.SphereCollider.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void GetShape(out Vector3 start, out Vector3 end, out float shapeRadius)
        {
            start = end = transform.position + transform.rotation * center;
            shapeRadius = radius;
        }
    }
}
