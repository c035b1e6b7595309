// A stand-in for the Unity engine (not Unity's code): the engine's components and services that the game calls.
// No world renderer, physics engine or navmesh: a NavMeshAgent walks straight to its destination.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        // Set by the host.
        public static Vector3 mousePosition { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 600;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Editor drawing: nothing to draw here.
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public static class Physics
    {
        // The colliders of scene objects whose position lies within radius of position.
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            // Only each collider's transform position is tested, unlike Unity, which tests the
            // collider's shape against the sphere.
            return Scene.Components.OfType<Collider>().Where(collider => (collider.transform.position - position).magnitude <= radius).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Gives the first camera in the scene, unlike Unity, which gives the first enabled
            // camera tagged MainCamera.
            get { return Scene.Components.OfType<Camera>().FirstOrDefault(); }
        }
    }

    public class Collider : Component
    {
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        public string currentState { get; private set; }

        public void Play(string stateName)
        {
            currentState = stateName;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        private Vector3 _destination;
        private bool _hasDestination;
        private bool _isStopped;

        public void SetDestination(Vector3 target)
        {
            _destination = target;
            _hasDestination = true;
        }

        public void Stop()
        {
            _isStopped = true;
        }

        public void Resume()
        {
            _isStopped = false;
        }

        // Straight toward the destination at its speed, stopping exactly on it.
        private void Update()
        {
            if (!_hasDestination || _isStopped)
            {
                return;
            }
            var toDestination = _destination - transform.position;
            var step = speed * Time.deltaTime;
            transform.position = toDestination.magnitude <= step ? _destination : transform.position + toDestination.normalized * step;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, unlike Unity, where adding this component also adds the required
        /// one.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}
