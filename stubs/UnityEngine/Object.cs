// A plain stand-in for the Unity engine, not Unity's own code: objects, components and the scripts' life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent { get; set; }
        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get
            {
                if (parent == null) return localPosition;
                Vector3 p = parent.position;
                return new Vector3(p.x + localPosition.x, p.y + localPosition.y, p.z + localPosition.z);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Like a new object of Unity's, it joins the scene and is active.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        // Added to an inactive object, a script wakes when the object is first activated.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return default;
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy) WakeAll();
        }

        void WakeAll()
        {
            foreach (Component component in components.ToArray()) Wake(component);
            foreach (GameObject child in Engine.objects.ToArray())
                if (child.transform.parent == transform && child.activeSelf) child.WakeAll();
        }

        static void Wake(Component component)
        {
            if (!(component is MonoBehaviour script)) return;
            if (!script.awoken)
            {
                script.awoken = true;
                script.Call("Awake");
            }
            script.Call("OnEnable");
        }

        // What an animation event or a button's OnClick does.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour script) script.Call(methodName);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject found in Engine.objects)
                if (found.name == name && found.activeInHierarchy) return found;
            return null;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Runs to the routine's first yield now, then a step a frame after Update.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.RemoveAll(running => running.routine == routine);
        }

        // The engine calls a script's methods by name, private ones too; one that returns IEnumerator starts as a coroutine.
        internal void Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null && method.Invoke(this, null) is IEnumerator routine) StartCoroutine(routine);
        }
    }
}
