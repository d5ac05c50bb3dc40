// Stand-in for Unity's built-in components (animator, renderers, audio, camera, 2D colliders and
// rigidbody, the 3D box collider and the raycasts) so that the game's scripts run outside Unity.
// They only keep state; the 2D ones give Engine the shapes it tests for triggers and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// Triggers stay set until ResetTrigger; in Unity a transition that uses one clears it.
        /// </summary>
        public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        Material instance;
        /// <summary>
        /// Unlike Unity, no shared material is copied: a blank material named after the object is
        /// made.
        /// </summary>
        public Material material => instance ??= new Material { name = name + " (Instance)" };
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class Canvas : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, while in Unity a non-looping system stops by itself.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// The same holds for audio: a non-looping clip never ends here, as it does in Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        /// <summary>A new object at the point with an AudioSource that plays the clip once.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // Unity destroys this object when the clip ends; here it stays.
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    /// <summary>An orthographic camera looking down +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 10f;

        public static Camera main =>
            Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        /// <summary>
        /// Camera rotation and perspective projection are ignored, unlike Unity; the ray always
        /// points along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            var p = transform.position;
            var origin = new Vector3(p.x + (pos.x - Screen.width / 2f) * unitsPerPixel,
                                     p.y + (pos.y - Screen.height / 2f) * unitsPerPixel, p.z);
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 Center => (Vector2)transform.position + offset;
        internal abstract Vector2 HalfExtents { get; }
        internal abstract bool Overlaps(Collider2D other);
        /// <summary>Distance along a unit direction to where the ray enters, 0 from inside, -1 for a miss.</summary>
        internal abstract float RayDistance(Vector2 origin, Vector2 dir);

        internal static float SlabDistance(float[] origin, float[] dir, float[] min, float[] max)
        {
            float enter = 0f, exit = float.MaxValue;
            for (int i = 0; i < origin.Length; i++)
            {
                if (Math.Abs(dir[i]) < 1e-9f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return -1f;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : -1f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfExtents => size / 2f;

        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D circle) return circle.Overlaps(this);
            Vector2 d = other.Center - Center, h = HalfExtents + other.HalfExtents;
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y;
        }

        internal override float RayDistance(Vector2 origin, Vector2 dir)
        {
            Vector2 min = Center - HalfExtents, max = Center + HalfExtents;
            return SlabDistance(new[] { origin.x, origin.y }, new[] { dir.x, dir.y }, new[] { min.x, min.y }, new[] { max.x, max.y });
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 HalfExtents => new Vector2(radius, radius);

        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c) return Vector2.Distance(Center, c.Center) < radius + c.radius;
            Vector2 min = other.Center - other.HalfExtents, max = other.Center + other.HalfExtents;
            var closest = new Vector2(Mathf.Clamp(Center.x, min.x, max.x), Mathf.Clamp(Center.y, min.y, max.y));
            return Vector2.Distance(Center, closest) < radius;
        }

        internal override float RayDistance(Vector2 origin, Vector2 dir)
        {
            Vector2 m = origin - Center;
            float c = m.x * m.x + m.y * m.y - radius * radius;
            if (c <= 0) return 0f;
            float b = m.x * dir.x + m.y * dir.y, disc = b * b - c;
            if (b > 0 || disc < 0) return -1f;
            return -b - (float)Math.Sqrt(disc);
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The mask -1 takes every layer, Ignore Raycast too, which Unity's default mask leaves
        /// out.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1) =>
            Engine.Raycast(origin, direction, distance, layerMask);
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                // Box rotation and the transform's scale are ignored, though Unity applies them;
                // only BoxCollider objects are tested.
                Vector3 c = box.transform.position + box.center, h = box.size / 2f, min = c - h, max = c + h;
                float t = Collider2D.SlabDistance(new[] { ray.origin.x, ray.origin.y, ray.origin.z },
                    new[] { ray.direction.x, ray.direction.y, ray.direction.z },
                    new[] { min.x, min.y, min.z }, new[] { max.x, max.y, max.z });
                if (t < 0 || t >= best) continue;
                best = t;
                Vector3 point = ray.origin + ray.direction * t, n = Vector3.zero;
                if (Math.Abs(point.x - min.x) < 1e-4f) n = new Vector3(-1, 0, 0);
                else if (Math.Abs(point.x - max.x) < 1e-4f) n = new Vector3(1, 0, 0);
                else if (Math.Abs(point.y - min.y) < 1e-4f) n = new Vector3(0, -1, 0);
                else if (Math.Abs(point.y - max.y) < 1e-4f) n = new Vector3(0, 1, 0);
                else if (Math.Abs(point.z - min.z) < 1e-4f) n = new Vector3(0, 0, -1);
                else n = new Vector3(0, 0, 1);
                hit = new RaycastHit { point = point, normal = n, collider = box };
            }
            return best < float.MaxValue;
        }
    }
}
