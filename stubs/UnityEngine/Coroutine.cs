// Stand-in for Unity's Coroutine: a running IEnumerator and what it waits for.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int frame;
        float _waited;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Wait(int frame)
        {
            this.frame = frame;
            _waited = 0f;
        }

        internal bool IsOver(float deltaTime)
        {
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            if (wait != null)
            {
                _waited += deltaTime;
                return _waited >= wait.seconds;
            }
            AsyncOperation operation = routine.Current as AsyncOperation;
            // Any other yield, nested Coroutine included, ends the wait at once; Unity would wait
            // for it.
            return operation == null || operation.isDone;
        }
    }
}
