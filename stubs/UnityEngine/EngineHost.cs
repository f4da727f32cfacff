// The host's part of Unity's engine: the frame loop, the assets under Resources, and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Nothing runs between calls to Frame. Each call is one frame with the host's delta time: each
    /// live behaviour, in the order it was added, gets Start once and then Update, and only after
    /// that do coroutines resume. Awake runs inside AddComponent, Resources holds only what
    /// AddResource put there, and behaviours on Prefab objects never enter the loop.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<MonoBehaviour> s_live = new List<MonoBehaviour>();
        internal static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static int s_frame;

        public static void Frame(float deltaTime)
        {
            s_frame++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            foreach (MonoBehaviour behaviour in s_live.ToArray())
            {
                if (!behaviour.destroyed && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                if (!behaviour.destroyed)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (!coroutine.owner.destroyed && coroutine.frame < s_frame && coroutine.IsOver(Time.deltaTime) && !Step(coroutine))
                {
                    s_coroutines.Remove(coroutine);
                }
            }
        }

        public static void AddResource(string path, Object asset)
        {
            s_resources[path] = asset;
        }

        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            s_live.Add(behaviour);
            Call(behaviour, "Awake");
        }

        internal static void Remove(MonoBehaviour behaviour)
        {
            if (s_live.Remove(behaviour))
            {
                s_coroutines.RemoveAll(coroutine => coroutine.owner == behaviour);
                Call(behaviour, "OnDestroy");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            if (Step(coroutine))
            {
                s_coroutines.Add(coroutine);
            }
            return coroutine;
        }

        // Runs the coroutine to its next yield; false once it has ended.
        static bool Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
                return false;
            }
            coroutine.Wait(s_frame);
            return true;
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogError(exception.InnerException);
            }
        }
    }
}
