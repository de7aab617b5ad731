// A plain stand-in of the Unity engine: cameras, sound, boxes, renderers and placeholder assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The first camera of any object, with no tag check, unlike Unity, which takes the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Top-down: the ray straight down from the camera's height over world point (p.x, _, p.y).</summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, transform.position.y, p.y), new Vector3(0, -1, 0));
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // volumeScale is ignored here, unlike Unity, which scales the sound by it.
            if (enabled && !AudioListener.pause)
                Console.WriteLine("sound: " + clip.name);
        }

        public void Play() => PlayOneShot(clip, volume);
    }

    public class Animator : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
    }

    /// <summary>A box of size, its centre at center in its object's own axes.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1), center;
        public bool isTrigger;

        /// <summary>The world-axis box around the turned box.</summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            var turn = transform.rotation;
            Vector3 mid = transform.position + turn * center, ax = turn * new Vector3(size.x / 2, 0, 0),
                ay = turn * new Vector3(0, size.y / 2, 0), az = turn * new Vector3(0, 0, size.z / 2);
            var half = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            min = mid - half;
            max = mid + half;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class Sprite : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    /// <summary>Art is not shipped: a load gives a blank asset named after its path.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Every path gives a blank asset here, while Unity returns null where no asset exists
            // at that path.
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public class AsyncOperation
    {
    }
}
