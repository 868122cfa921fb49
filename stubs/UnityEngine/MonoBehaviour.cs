// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts. The engine stand-in calls
// their Awake, OnEnable, Start, Update, OnDisable and other messages by name, private or public.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null, false);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Engine.Invoke(this, methodName);
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName, false);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.coroutines)
            {
                if (co.owner == this && co.methodName == methodName)
                {
                    co.done = true;
                }
            }
        }

        /// <summary>
        /// Calls the named method after delay seconds of scaled time. It still fires when the object
        /// has been deactivated in between, and not once it is destroyed.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.StartCoroutine(this, InvokeRoutine(methodName, time), null, true);
        }

        IEnumerator InvokeRoutine(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }
}
