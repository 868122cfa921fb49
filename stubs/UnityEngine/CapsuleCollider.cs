// Stand-in for UnityEngine.CapsuleCollider: upright along its transform's y axis.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override void GetShape(out Vector3 start, out Vector3 end, out float shapeRadius)
        {
            Vector3 scale = WorldScale;
            shapeRadius = radius * Mathf.Max(scale.x, scale.z);
            Vector3 middle = ScaledCenter(center, scale);
            // Always the y axis here; Unity's CapsuleCollider can also lie along x or z.
            Vector3 half = transform.rotation * Vector3.up * Mathf.Max(0f, height * scale.y / 2f - shapeRadius);
            start = middle - half;
            end = middle + half;
        }
    }
}
