// Stand-in for Unity's AsyncOperation: work that a coroutine waits on until it is done.
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation
    {
        readonly Task _task;

        internal AsyncOperation(Task task)
        {
            _task = task;
        }

        public bool isDone
        {
            get { return _task.IsCompleted; }
        }
    }
}
