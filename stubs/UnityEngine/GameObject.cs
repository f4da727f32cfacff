// Stand-in for Unity's GameObject: a named holder of components, in the frame loop unless it is a prefab.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's GameObject, AddComponent here needs T to have a public parameterless
    /// constructor, and there is no GetComponent.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly bool _inLoop;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inLoop)
        {
            this.name = name;
            _inLoop = inLoop;
            transform = new Transform();
            transform.gameObject = this;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (_inLoop && behaviour != null)
            {
                EngineHost.Add(behaviour);
            }
        }
    }
}
