// Stand-in for UnityEngine.Coroutine: a running IEnumerator that the engine stand-in resumes each
// frame, after a WaitForSeconds, at the end of the frame, or once a coroutine it waits on is done.
using System.Collections;

namespace UnityEngine
{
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

        internal bool CanResume(bool endOfFramePhase)
        {
            if (done || atEndOfFrame != endOfFramePhase || Engine.frameCount < readyFrame || Time.time < resumeTime)
            {
                return false;
            }
            return waitingFor == null || waitingFor.done;
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (System.Exception e)
            {
                done = true;
                Engine.Report(e);
                return;
            }
            object yielded = routine.Current;
            WaitForSeconds seconds = yielded as WaitForSeconds;
            atEndOfFrame = yielded is WaitForEndOfFrame;
            waitingFor = yielded as Coroutine;
            resumeTime = seconds != null ? Time.time + seconds.seconds : 0f;
            readyFrame = atEndOfFrame && !Engine.inEndOfFrame ? Engine.frameCount : Engine.frameCount + 1;
        }
    }
}
