// Stand-in for Unity's UnityEngine.Object: what the engine holds, its copies and its end.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Marks the object destroyed at once, so == null is true right away; Unity delays
        /// destruction until after the current frame's update.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Component component in go.components)
                {
                    Destroy(component);
                }
            }
            MonoBehaviour behaviour = obj as MonoBehaviour;
            if (behaviour != null)
            {
                EngineHost.Remove(behaviour);
            }
            obj.destroyed = true;
        }

        // No scene is ever unloaded here, so every object already outlives its scene.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Ignores position and rotation, unlike Unity, which places the clone there. Fields are
        /// copied shallowly, so a list stays shared with the original, where Unity's clone gets its
        /// own.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                copies[component] = component.MemberwiseClone();
            }
            foreach (Component component in original.components)
            {
                object clone = copies[component];
                for (Type type = clone.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        if (value != null && copies.TryGetValue(value, out object mapped))
                        {
                            field.SetValue(clone, mapped);
                        }
                    }
                }
            }
            foreach (Component component in original.components)
            {
                copy.Attach((Component)copies[component]);
            }
            return copy;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = ReferenceEquals(a, null) || a.destroyed;
            bool bGone = ReferenceEquals(b, null) || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
