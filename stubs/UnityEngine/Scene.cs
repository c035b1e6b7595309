// A stand-in for the Unity engine (not Unity's code): the scene and its frame loop, driven by the host
// through this class, which is the stand-in's own API and not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        private static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<(MonoBehaviour Owner, string Method, float Time)> Invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<GameObject> Doomed = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<Component> Components
        {
            get { return Objects.Where(gameObject => !gameObject.Destroyed).SelectMany(gameObject => gameObject.Components); }
        }

        // The object enters the scene: Awake now, Start before its first Update.
        public static void Add(GameObject gameObject)
        {
            Objects.Add(gameObject);
            foreach (var component in gameObject.Components)
            {
                Call(component, "Awake");
            }
        }

        public static void Clear()
        {
            Objects.Clear();
            Invokes.Clear();
            Coroutines.Clear();
            Doomed.Clear();
            Time.time = 0f;
        }

        public static void Run(float seconds)
        {
            for (var frames = (int)Math.Round(seconds / Time.fixedDeltaTime); frames > 0; frames--)
            {
                Frame();
            }
        }

        // One frame of one fixed step.
        public static void Frame()
        {
            for (var i = 0; i < Objects.Count; i++)
            {
                // Start is called here on disabled behaviours too, unlike Unity, which waits until
                // a behaviour is enabled.
                foreach (var component in Objects[i].Components.Where(component => !component.Started))
                {
                    component.Started = true;
                    Call(component, "Start");
                }
            }
            Time.deltaTime = Time.fixedDeltaTime;
            Time.time += Time.deltaTime;
            CallAll("FixedUpdate");
            CallAll("Update");
            foreach (var invoke in Invokes.Where(invoke => invoke.Time <= Time.time).ToList())
            {
                Invokes.Remove(invoke);
                if (!invoke.Owner.gameObject.Destroyed)
                {
                    Call(invoke.Owner, invoke.Method);
                }
            }
            Coroutines.RemoveAll(coroutine => coroutine.Owner.gameObject.Destroyed || !coroutine.Step());
            // Every started, enabled component gets this each frame, unlike Unity, which calls it
            // only on objects with a renderer that a camera sees.
            CallAll("OnWillRenderObject");
            while (Doomed.Count > 0)
            {
                var gameObject = Doomed[0];
                Doomed.RemoveAt(0);
                Objects.Remove(gameObject);
                foreach (var component in gameObject.Components)
                {
                    Call(component, "OnDestroy");
                }
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (!gameObject.Destroyed)
            {
                gameObject.Destroyed = true;
                Doomed.Add(gameObject);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            Invokes.Add((owner, method, Time.time + delay));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (coroutine.Step())
            {
                Coroutines.Add(coroutine);
            }
        }

        private static void CallAll(string method)
        {
            foreach (var component in Components.ToList())
            {
                var behaviour = component as Behaviour;
                if (component.Started && !component.gameObject.Destroyed && (behaviour == null || behaviour.enabled))
                {
                    Call(component, method);
                }
            }
        }

        // Lifecycle methods are found by name, on the type or a base, whatever their access.
        private static void Call(Component component, string name)
        {
            var type = component.GetType();
            MethodInfo method;
            if (!Methods.TryGetValue((type, name), out method))
            {
                for (var declaring = type; method == null && declaring != null; declaring = declaring.BaseType)
                {
                    method = declaring.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                Methods[(type, name)] = method;
            }
            if (method != null)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        private class Coroutine
        {
            public readonly MonoBehaviour Owner;
            private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
            private float _waitUntil;

            public Coroutine(MonoBehaviour owner, IEnumerator routine)
            {
                Owner = owner;
                _routines.Push(routine);
            }

            // Runs until the next wait; a yielded IEnumerator runs to its end first. False once finished.
            public bool Step()
            {
                while (_routines.Count > 0 && Time.time >= _waitUntil)
                {
                    var routine = _routines.Peek();
                    if (!routine.MoveNext())
                    {
                        _routines.Pop();
                    }
                    else if (routine.Current is WaitForSeconds)
                    {
                        _waitUntil = Time.time + ((WaitForSeconds)routine.Current).Seconds;
                    }
                    else if (routine.Current is IEnumerator)
                    {
                        _routines.Push((IEnumerator)routine.Current);
                    }
                    else
                    {
                        return true;
                    }
                }
                return _routines.Count > 0;
            }
        }
    }
}
