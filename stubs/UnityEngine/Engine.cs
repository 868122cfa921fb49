// Stand-in for the Unity player loop. This class is not Unity API: it is the host-side entry point
// of the engine stand-in. A host registers scene builders, loads a scene, feeds input and runs
// frames; each frame calls Start, sends trigger messages, calls Update, resumes coroutines and
// invokes, walks NavMeshAgents and moves rigid bodies, then loads a scene that was asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of real time in one frame run by Run.</summary>
        public const float FrameTime = 0.05f;

        /// <summary>Where Debug.Log and the stand-ins print their lines.</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>Every printed line since the last Reset.</summary>
        public static readonly List<string> Lines = new List<string>();

        /// <summary>Every exception that the game's code threw into the engine since the last Reset.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frameCount;
        internal static bool inEndOfFrame;
        internal static bool loading;

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;

        public static void RegisterScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>
        /// Destroys every object of the loaded scene, then builds the named one with its registered
        /// builder and wakes its active objects, as a scene load does.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pendingScene = null;
            DestroyAll();
            loading = true;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && go.activeSelf)
                {
                    Activate(go);
                }
            }
        }

        static void DestroyAll()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Object.Destroy(go);
                }
            }
        }

        internal static void RequestScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        /// <summary>Runs frames of FrameTime until the given seconds of real time have passed.</summary>
        public static void Run(float seconds)
        {
            RunFrames(Mathf.CeilToInt(seconds / FrameTime - 0.001f), FrameTime);
        }

        public static void RunFrames(int count, float step)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(step);
            }
        }

        static void Frame(float step)
        {
            frameCount++;
            Time.Advance(step);
            Input.BeginFrame();
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (!behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            Physics.SendTriggers();
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            ResumeCoroutines(false);
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    NavMeshAgent agent = c as NavMeshAgent;
                    Rigidbody body = c as Rigidbody;
                    if (agent != null && agent.enabled && go.activeInHierarchy)
                    {
                        agent.Walk(Time.deltaTime);
                    }
                    if (body != null && go.activeInHierarchy)
                    {
                        body.Move(Time.deltaTime);
                    }
                }
            }
            inEndOfFrame = true;
            ResumeCoroutines(true);
            inEndOfFrame = false;
            Input.EndFrame();
            if (pendingScene != null)
            {
                LoadScene(pendingScene);
            }
        }

        static void ResumeCoroutines(bool endOfFramePhase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.CanResume(endOfFramePhase))
                {
                    co.Step();
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.awoken && behaviour.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour)
                    {
                        found.Add((MonoBehaviour)c);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Runs Awake (the first time) and OnEnable on an object that has just become active, and
        /// on its active children.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (loading)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null && go.activeInHierarchy && !behaviour.destroyed)
                {
                    Awaken(behaviour);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// Calls OnDisable on an object that has just become inactive, and on its children, and
        /// stops their coroutines. Invokes are kept.
        /// </summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null && behaviour.awoken)
                {
                    if (behaviour.enabled)
                    {
                        Call(behaviour, "OnDisable");
                    }
                    StopCoroutines(behaviour, false);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName, bool isInvoke)
        {
            if (!isInvoke && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            co.methodName = methodName;
            co.isInvoke = isInvoke;
            coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, bool withInvokes)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner && (withInvokes || !co.isInvoke))
                {
                    co.done = true;
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string methodName)
        {
            string key = type.FullName + ":" + methodName;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && (found == null || m.GetParameters().Length < found.GetParameters().Length))
                        {
                            found = m;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls a message method by name if the behaviour has one; errors are reported.</summary>
        internal static void Call(MonoBehaviour behaviour, string methodName, params object[] args)
        {
            Invoke(behaviour, methodName, args);
        }

        internal static object Invoke(MonoBehaviour behaviour, string methodName, params object[] args)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName);
            if (method == null)
            {
                return null;
            }
            object[] parameters = method.GetParameters().Length == args.Length ? args : new object[method.GetParameters().Length];
            try
            {
                return method.Invoke(behaviour, parameters);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            string[] stack = (e.StackTrace ?? string.Empty).Split('\n');
            Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + stack[0].Trim());
        }

        internal static void Print(string line)
        {
            Lines.Add(line);
            Output.WriteLine(line);
        }

        /// <summary>Finds an object, active or not, by the names on its path from a root, joined by '/'.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new char[] { '/' }, 2);
            GameObject root = objects.Find(go => go.transform.parent == null && go.name == parts[0]);
            if (root == null || parts.Length == 1)
            {
                return root;
            }
            Transform found = root.transform.Find(parts[1]);
            return found == null ? null : found.gameObject;
        }

        /// <summary>
        /// Delivers a tap on a button: the message goes to the button and up through its parents.
        /// Answers why the tap was refused, or null once it was delivered.
        /// </summary>
        public static string Tap(string path, string message)
        {
            GameObject button = Find(path);
            if (button == null)
            {
                return "no object " + path;
            }
            if (!button.activeInHierarchy)
            {
                return path + " is inactive";
            }
            Collider collider = button.GetComponent<Collider>();
            if (collider != null && !collider.enabled)
            {
                return path + " does not take taps now";
            }
            bool received = false;
            for (Transform t = button.transform; t != null; t = t.parent)
            {
                received |= t.gameObject.Receive(message);
            }
            return received ? null : "nothing on " + path + " answers " + message;
        }

        public static void KeyDown(KeyCode key)
        {
            Input.Press(key, true);
        }

        public static void KeyUp(KeyCode key)
        {
            Input.Press(key, false);
        }

        /// <summary>Every saved preference, by key.</summary>
        public static SortedDictionary<string, object> SavedPrefs()
        {
            return new SortedDictionary<string, object>(PlayerPrefs.values);
        }

        /// <summary>Sends OnApplicationPause(paused) to every script on an active object.</summary>
        public static void ApplicationPause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        public static void ApplicationQuit()
        {
            Broadcast("OnApplicationQuit");
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, message, args);
                }
            }
        }

        /// <summary>Empties the world: no objects, coroutines or input, time back at zero.</summary>
        public static void Reset()
        {
            DestroyAll();
            coroutines.Clear();
            pendingScene = null;
            frameCount = 0;
            Time.Restart();
            Input.Restart();
            Physics.Restart();
            Lines.Clear();
            Errors.Clear();
        }
    }
}
