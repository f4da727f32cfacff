// Stand-in for Unity's MonoBehaviour: a component that the frame loop runs, with its coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }
    }
}
