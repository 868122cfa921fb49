// Stand-in for UnityEngine.GameObject: a named, tagged node that holds a Transform and components,
// and runs their Awake/OnEnable/OnDisable as it is activated, deactivated or destroyed.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform ownTransform;
        string objectName;

        public string tag = "Untagged";

        public bool activeSelf { get; internal set; }

        public GameObject(string name)
        {
            objectName = name;
            activeSelf = true;
            ownTransform = new Transform();
            AttachComponent(ownTransform);
            Engine.objects.Add(this);
        }

        public override string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelf)
                {
                    return false;
                }
                return ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive == activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                Engine.Activate(this);
            }
            else
            {
                Engine.Deactivate(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            AttachComponent(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy && !Engine.loading)
            {
                Engine.Awaken(behaviour);
            }
            return component;
        }

        /// <summary>
        /// Calls the named method on every MonoBehaviour here that has it. Like Unity, it reports a
        /// message that no component receives.
        /// </summary>
        public void SendMessage(string methodName)
        {
            if (!Receive(methodName))
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Matching methods are called even while this object is inactive, unlike Unity, which
        /// sends no message to an inactive object.
        /// </summary>
        internal bool Receive(string methodName)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null && Engine.FindMethod(c.GetType(), methodName) != null)
                {
                    received = true;
                    Engine.Call(behaviour, methodName);
                }
            }
            return received;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag string is accepted, so a tag never defined gives an empty array here and
            // null from FindGameObjectWithTag, unlike Unity, which throws for a tag that is not
            // defined.
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal void AttachComponent(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        internal void RemoveComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                if (activeInHierarchy && behaviour.awoken && behaviour.enabled)
                {
                    Engine.Call(behaviour, "OnDisable");
                }
                Engine.StopCoroutines(behaviour, true);
            }
            components.Remove(component);
            component.destroyed = true;
        }

        /// <summary>
        /// Destroys this object and its children at once; an active one gets OnDisable first.
        /// </summary>
        internal void DestroyTree()
        {
            if (destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                Engine.Deactivate(this);
            }
            ownTransform.AttachTo(null);
            MarkDestroyed();
        }

        void MarkDestroyed()
        {
            foreach (Transform child in ownTransform)
            {
                child.gameObject.MarkDestroyed();
            }
            foreach (Component c in components)
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null)
                {
                    Engine.StopCoroutines(behaviour, true);
                }
                c.destroyed = true;
            }
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }
}
