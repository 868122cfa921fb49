// Stand-in for UnityEngine.Camera: the main camera is the active one tagged "MainCamera"; it sees
// what lies within its vertical field of view and the matching width of a 16:9 screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float Aspect = 16f / 9f;

        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        internal bool Sees(Vector3 point)
        {
            Vector3 local = transform.InverseTransformPoint(point);
            float tanHalf = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return local.z > 0f && Mathf.Abs(local.y) <= local.z * tanHalf && Mathf.Abs(local.x) <= local.z * tanHalf * Aspect;
        }
    }
}
