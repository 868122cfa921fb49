// Stand-in for UnityEngine.Collider: a shape around its transform that rays hit and triggers
// overlap. Each shape is taken as a segment with a radius around it (a sphere or a capsule).
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract void GetShape(out Vector3 start, out Vector3 end, out float radius);

        internal bool IsLive
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }
}
