// Stand-in for UnityEngine.Coroutine: a running IEnumerator that the engine stand-in resumes each
// frame, after a WaitForSeconds, at the end of the frame, or as soon as a coroutine it waits on is
// done (at once when that one has already finished).
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Coroutine, which has no public members, this one holds and drives its own
    /// IEnumerator: Step runs it to its next yield and records when the engine may resume it, and
    /// Finish resumes any coroutine waiting on it at once.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool isInvoke;
        internal bool done;
        internal int readyFrame;
        internal float resumeTime;
        internal bool atEndOfFrame;
        internal Coroutine waitingFor;
        Coroutine waiter;

        internal bool CanResume(bool endOfFramePhase)
        {
            return !done && waitingFor == null && atEndOfFrame == endOfFramePhase && Engine.frameCount >= readyFrame && Time.time >= resumeTime;
        }

        internal void Step()
        {
            object yielded;
            do
            {
                try
                {
                    if (!routine.MoveNext())
                    {
                        Finish();
                        return;
                    }
                }
                catch (System.Exception e)
                {
                    Finish();
                    Engine.Report(e);
                    return;
                }
                yielded = routine.Current;
            }
            while (yielded is Coroutine && ((Coroutine)yielded).done);
            WaitForSeconds seconds = yielded as WaitForSeconds;
            atEndOfFrame = yielded is WaitForEndOfFrame;
            waitingFor = yielded as Coroutine;
            if (waitingFor != null)
            {
                waitingFor.waiter = this;
            }
            resumeTime = seconds != null ? Time.time + seconds.seconds : 0f;
            readyFrame = atEndOfFrame && !Engine.inEndOfFrame ? Engine.frameCount : Engine.frameCount + 1;
        }

        void Finish()
        {
            done = true;
            Coroutine parent = waiter;
            waiter = null;
            if (parent != null && !parent.done)
            {
                parent.waitingFor = null;
                parent.Step();
            }
        }
    }
}
