// Stand-in for the Unity engine's components (not Unity, not rebuilt): only the members that src/
// calls. Nothing is drawn, played or simulated; each keeps what it is told so that it can be read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    /// <summary>A blank placeholder for the game's art.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(0, 0);
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        /// <summary>How often Play was called, as a listener would count it.</summary>
        public int playCount;
        public void Play() => playCount++;
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        /// <summary>Acceleration ignores mass and adds the force over one 0.02 s step.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force * Engine.FixedStep;
    }

    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active object with a Renderer, each taken as a unit cube at its position,
        /// that the ray enters ahead of its origin; hit.point is where it enters.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            float[] from = { ray.origin.x, ray.origin.y, ray.origin.z }, dir = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Renderer>() != null))
            {
                float[] center = { o.transform.position.x, o.transform.position.y, o.transform.position.z };
                float enter = float.MinValue, exit = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    if (dir[i] == 0)
                    {
                        if (Math.Abs(from[i] - center[i]) > 0.5f) exit = float.MinValue;
                        continue;
                    }
                    float t1 = (center[i] - 0.5f - from[i]) / dir[i], t2 = (center[i] + 0.5f - from[i]) / dir[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter > 0 && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.point = ray.origin + ray.direction * enter;
                }
            }
            return nearest < float.MaxValue;
        }
    }
}
