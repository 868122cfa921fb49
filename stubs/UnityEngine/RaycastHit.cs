// Stand-in for UnityEngine.RaycastHit: what a ray met first.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        /// <summary>The transform of the Rigidbody the collider belongs to (found up its parents), else the collider's.</summary>
        public Transform transform
        {
            get
            {
                for (Transform t = collider.transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody>() != null)
                    {
                        return t;
                    }
                }
                return collider.transform;
            }
        }
    }
}
