// Stand-in for UnityEngine.Collider: a shape around its transform that rays hit and triggers
// overlap. Each shape is taken as a segment with a radius around it (a sphere or a capsule).
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract void GetShape(out Vector3 start, out Vector3 end, out float radius);

        /// <summary>
        /// The transform's scale times its parents' scales: the engine sizes each shape by it.
        /// </summary>
        internal Vector3 WorldScale
        {
            get
            {
                Vector3 scale = Vector3.one;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, scale.z * t.localScale.z);
                }
                return new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
            }
        }

        internal Vector3 ScaledCenter(Vector3 center, Vector3 scale)
        {
            return transform.position + transform.rotation * new Vector3(center.x * scale.x, center.y * scale.y, center.z * scale.z);
        }

        internal bool IsLive
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }
}
