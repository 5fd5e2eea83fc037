// Stand-in for the Unity engine: renderers, cameras, animation, audio, particles and colliders. Nothing is drawn or
// played: each keeps the values set on it and reports its state as the game reads it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material _material;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        public Material material
        {
            get { return _material ?? (_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null)); }
            set { _material = value; sharedMaterial = value; }
        }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// This camera is treated as orthographic and its rotation is ignored, while Unity applies
        /// the camera's full projection; scale is pixels per world unit, so Screen.height 600 and
        /// orthographicSize 5 give 60.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float scale = Screen.height / (2f * orthographicSize);
            var c = transform.position;
            return new Vector3((p.x - c.x) * scale + Screen.width / 2f, (p.y - c.y) * scale + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float scale = Screen.height / (2f * orthographicSize);
            var c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / scale + c.x, (p.y - Screen.height / 2f) / scale + c.y, p.z + c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        public float speed { get; set; } = 1f;
        public AnimatorControllerParameter[] parameters { get; set; } = new AnimatorControllerParameter[0];
        /// <summary>Hash of the state last played.</summary>
        public int CurrentState { get; private set; }

        /// <summary>
        /// This uses string.GetHashCode, so the hashes differ from Unity's and, on .NET Core, from
        /// one run to the next.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }
        public void Play(string stateName) { CurrentState = StringToHash(stateName); }
        public void Play(int stateNameHash) { CurrentState = stateNameHash; }
        public void SetFloat(string name, float value) { _floats[name] = value; }
        public void Rebind() { CurrentState = 0; }
        public void Stop() { CurrentState = 0; }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    // A legacy Animation plays its clip for the clip's length of game time.
    public class Animation : Behaviour
    {
        float _endTime = -1f;
        public AnimationClip clip { get; set; }
        public string Playing { get; private set; }
        public bool isPlaying { get { return Playing != null && Time.time < _endTime; } }
        public bool IsPlaying(string name) { return isPlaying && Playing == name; }
        public bool Play() { return Play(clip != null ? clip.name : ""); }
        public bool Play(string animation)
        {
            Playing = animation;
            _endTime = Time.time + (clip != null ? clip.length : 0f);
            // This always returns true, even for an unknown name, while Unity returns false when
            // it cannot play the animation.
            return true;
        }
        /// <summary>
        /// The body is empty in this stub, while Unity's Rewind sets the animations back to their
        /// start.
        /// </summary>
        public void Rewind() { }
        public void Stop() { Playing = null; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float _endTime = -1f;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get { return clip != null && (loop ? _endTime >= 0f : Time.time < _endTime); } }
        public void Play() { _endTime = Time.time + (clip != null ? clip.length : 0f); }
        public void Stop() { _endTime = -1f; }
        /// <summary>
        /// The body is empty in this stub, while Unity plays the clip once through this source.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Color32 color { get; set; }
            public float size { get; set; }
        }

        public bool isPlaying { get; private set; }
        public Color startColor { get; set; } = Color.white;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
    }

    // Hits the first active BoxCollider whose box (in the x/y plane) holds the ray's origin.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            foreach (var c in Object.FindObjectsOfType<BoxCollider>())
            {
                var p = c.transform.position + c.center; var s = Vector3.Scale(c.size, c.transform.lossyScale) / 2f;
                if (Math.Abs(ray.origin.x - p.x) <= s.x && Math.Abs(ray.origin.y - p.y) <= s.y) { hit = new RaycastHit { collider = c }; return true; }
            }
            hit = default(RaycastHit);
            return false;
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            localPoint = rect.InverseTransformPoint(world);
            // This always returns true, while Unity returns false when the screen point does not
            // meet the rectangle's plane.
            return true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }
}
