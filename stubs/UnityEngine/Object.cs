// Plain stand-in for Unity's UnityEngine.Object, GameObject, Component, Transform and MonoBehaviour:
// only the members that src/, the start and the tests call. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A null or destroyed object tests false, as in Unity.
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.activeSelf = original.activeSelf;
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                // Arrays are cloned, but lists and references to the original's own components
                // stay shared. Unity instead copies serialized lists and points references within
                // the copied object at the copy.
                copy.components.Add(component.CopyTo(copy));
            }
            // MemberwiseClone carries over the original's awoken and started flags, so Awake runs
            // here only if the original never woke; Unity calls Awake on every new clone.
            foreach (MonoBehaviour behaviour in copy.components.OfType<MonoBehaviour>())
            {
                Engine.Awake(behaviour);
            }
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).persistent = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public Transform transform => (Transform)components[0];

        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                activeSelf = value;
                Engine.Log(name + (value ? " shown" : " hidden"));
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Serialized lists, arrays and strings start empty, not null, as Unity's serializer leaves them.
        public T AddComponent<T>() where T : Component, new()
        {
            // The component gets no Awake here, unlike Unity's AddComponent on an active object;
            // it wakes at scene load or at the start of the next frame.
            T component = new T { gameObject = this };
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type type = field.FieldType;
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                {
                    if (type == typeof(string))
                    {
                        field.SetValue(component, "");
                    }
                    else if (type.IsArray)
                    {
                        field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        field.SetValue(component, Activator.CreateInstance(type));
                    }
                }
            }
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetValue(copy) is Array array)
                {
                    field.SetValue(copy, array.Clone());
                }
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // No object has a parent here, so local and world positions are one.
        public Vector3 localPosition
        {
            get => position;
            set => position = value;
        }

        public Vector3 forward => new Vector3(0, 0, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Call(methodName, time));
        }

        IEnumerator Call(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
