// 提供在 Unity 线程执行回调的能力

using System;
using System.Collections.Generic;
using UnityEngine;

namespace CALRONOR.Mob.Internal
{
    /// <summary>
    /// Queues actions from any thread and runs them in a later Update on the main thread, in the
    /// order they were queued.
    /// </summary>
    public class UnityThreadDispatcher : MonoBehaviour
    {
        private static UnityThreadDispatcher s_instance;
        public static UnityThreadDispatcher Instance
        {
            get
            {
                if (s_instance == null)
                {
                    Init();
                }
                return s_instance;
            }
        }

        public static void Init()
        {
            // The isPlaying guard stops edit mode from creating the object, so Instance can return
            // null outside play mode.
            if (s_instance == null  && Application.isPlaying)
            {
                GameObject go = new GameObject("HFUnityThreadDispatcher");
                s_instance = go.AddComponent<UnityThreadDispatcher>();
                DontDestroyOnLoad(go);
            }
        }

        private readonly object _waitingLock = new object();
        private List<Action> _waiting = new List<Action>();
        private List<Action> _toDo = new List<Action>();

        /// <summary>
        /// Reads s_instance directly, so Init or Instance must have run first; only the list add is
        /// locked, which keeps callers cheap.
        /// </summary>
        public static void DispatchInUnityThread(Action action)
        {
            lock (s_instance._waitingLock)
            {
                s_instance._waiting.Add(action);
            }
        }

        void Update()
        {
            lock (_waitingLock)
            {
                // Copying under the lock and invoking outside it spares other threads from waiting
                // on slow actions; anything queued during the loop runs next frame.
                _toDo.AddRange(_waiting);
                _waiting.Clear();
            }

            int count = _toDo.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Each action is caught on its own, so one that throws neither stops the rest
                    // nor prevents the list from being cleared.
                    try
                    {
                        _toDo[i].Invoke();
                    }
                    catch (Exception exception)
                    {
                        Debug.LogError("Invoke action exception: " + exception);
                    }
                }
                _toDo.Clear();
            }
        }
    }
}
