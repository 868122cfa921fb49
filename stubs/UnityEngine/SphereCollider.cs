// Stand-in for UnityEngine.SphereCollider.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void GetShape(out Vector3 start, out Vector3 end, out float shapeRadius)
        {
            Vector3 scale = WorldScale;
            start = end = ScaledCenter(center, scale);
            // Unity uses absolute scale values; negatives stay here.
            shapeRadius = radius * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z));
        }
    }
}
