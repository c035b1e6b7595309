// A stand-in for the Unity engine (not Unity's code): objects, components and their cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            var clone = new GameObject();
            foreach (var component in source.Components)
            {
                clone.AddComponent(component.GetType());
            }
            clone.transform.position = source.transform.position;
            clone.transform.rotation = source.transform.rotation;
            clone.transform.localScale = source.transform.localScale;
            for (var i = 0; i < source.Components.Count; i++)
            {
                CopyFields(source.Components[i], clone.Components[i], source, clone);
            }
            Scene.Add(clone);
            if (original is GameObject)
            {
                return (T)(object)clone;
            }
            return (T)(object)clone.Components[source.Components.IndexOf((Component)(object)original)];
        }

        // Public and [SerializeField] fields, with references to the source's own components pointed at the clone's.
        private static void CopyFields(Component from, Component to, GameObject source, GameObject clone)
        {
            for (var type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        continue;
                    }
                    // Values are assigned as they stand, so a list or other serialized object is
                    // shared with the source, whereas Unity gives the clone its own copy.
                    var value = field.GetValue(from);
                    var component = value as Component;
                    if (component != null && component.gameObject == source)
                    {
                        value = clone.Components[source.Components.IndexOf(component)];
                    }
                    field.SetValue(to, value);
                }
            }
        }

        public static void Destroy(Object obj)
        {
            // A component passed in takes its whole GameObject with it, unlike Unity, which
            // destroys only that component.
            Scene.Destroy(obj as GameObject ?? ((Component)obj).gameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Scene.Components.OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool Destroyed;

        public GameObject()
        {
            transform = new Transform { gameObject = this };
        }

        /// <summary>
        /// The transform is not kept in Components, so GetComponent&lt;Transform&gt;() gives null
        /// in this stub, unlike Unity.
        /// </summary>
        public Transform transform { get; }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return Components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        internal bool Started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public void LookAt(Transform target)
        {
            var direction = (target.position - position).normalized;
            rotation = Quaternion.Euler(-MathF.Asin(direction.y) * 180f / MathF.PI, MathF.Atan2(direction.x, direction.z) * 180f / MathF.PI, 0f);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Scene.Invoke(this, methodName, time);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Scene.StartCoroutine(this, routine);
        }
    }
}
