// Stand-in for UnityEngine.YieldInstruction, Coroutine, WaitForSeconds and AsyncOperation.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int lastFrame;
        internal double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Runs the routine up to its next yield; null waits a frame, WaitForSeconds waits scaled time.
        internal void Step()
        {
            lastFrame = Host.frame;
            try
            {
                // Any yielded value other than WaitForSeconds resumes next frame; Unity instead
                // waits for a yielded Coroutine or AsyncOperation to finish.
                if (!routine.MoveNext()) Finish();
                else if (!done) resumeAt = routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
            }
            catch (System.Exception e)
            {
                Finish();
                Debug.LogException(e);
            }
        }

        internal void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction { }
}
