// Stand-in for UnityEngine.Behaviour: a component that can be switched on and off. Switching a
// MonoBehaviour on or off on an active object calls its OnEnable or OnDisable.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledState = true;

        public bool enabled
        {
            get { return enabledState; }
            set
            {
                if (enabledState == value)
                {
                    return;
                }
                enabledState = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour != null && behaviour.awoken && gameObject.activeInHierarchy)
                {
                    Engine.Call(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }
}
