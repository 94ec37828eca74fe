// Stands in for the Unity engine: GameObject, a named, activatable holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool asset;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// typeof(RectTransform) among the types makes a UI object.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            EngineHost.objects.Add(this);
            foreach (Type type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && !asset && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!was && activeInHierarchy) EngineHost.Wake(this);
            else if (was && !activeInHierarchy) EngineHost.Sleep(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            if (component is Behaviour behaviour && activeInHierarchy && !EngineHost.building) EngineHost.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T match) return match;
            return default(T);
        }

        /// <summary>
        /// Active objects only: this one and its active descendants, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject gameObject, List<T> found)
        {
            if (!gameObject.activeInHierarchy) return;
            foreach (Component component in gameObject.components)
                if (component is T match) found.Add(match);
            foreach (Transform child in gameObject.transform.children.ToArray())
                Collect(child.gameObject, found);
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every behaviour of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A message that no behaviour has passes without a word, whereas Unity's SendMessage
            // by default logs an error when there is no receiver.
            foreach (Component component in components.ToArray())
                if (component is Behaviour behaviour && !behaviour.destroyed) EngineHost.Call(behaviour, methodName);
        }
    }
}
