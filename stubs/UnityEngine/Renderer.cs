// Stand-in for UnityEngine.Renderer: isVisible tells whether its object is inside the main
// camera's field of view.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;

        public bool isVisible
        {
            get
            {
                Camera camera = Camera.main;
                return enabled && gameObject.activeInHierarchy && camera != null && camera.Sees(transform.position);
            }
        }
    }
}
