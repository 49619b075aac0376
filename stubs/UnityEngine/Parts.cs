// Stand-in for the Unity engine's parts: camera, colliders, renderer, navigation agent, audio, particles,
// animation, text and the immediate-mode GUI, as far as the game's scripts call them. Nothing is drawn or
// heard; each part keeps the state the scripts set and read. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 800 by 480, while Unity reports the real size of the window
        /// or device.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float tanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
        float aspect { get { return (float)Screen.width / Screen.height; } }

        // A perspective projection from the camera's transform; screen y counts from the bottom.
        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 local = new Vector3((2f * screen.x / Screen.width - 1f) * tanHalf * aspect, (2f * screen.y / Screen.height - 1f) * tanHalf, 1f);
            // The ray starts at the camera's own position, while Unity starts it on the near clip
            // plane.
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            return new Vector3((local.x / (local.z * tanHalf * aspect) + 1f) / 2f * Screen.width,
                (local.y / (local.z * tanHalf) + 1f) / 2f * Screen.height, local.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 centre { get { return Vector3.zero; } }
        internal virtual Vector3 extents { get { return Vector3.zero; } }

        // The world box around the collider's shape, turned with its transform.
        internal void bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            Vector3 e = extents;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = transform.position + transform.rotation * (centre + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
                min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), Math.Min(min.z, corner.z));
                max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), Math.Max(max.z, corner.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 centre { get { return center; } }
        internal override Vector3 extents { get { return size / 2f; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        internal override Vector3 centre { get { return center; } }
        internal override Vector3 extents { get { return new Vector3(radius, Math.Max(height / 2f, radius), radius); } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        // On an active object, in front of the main camera and inside the screen.
        public bool isVisible
        {
            get
            {
                Camera camera = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || camera == null) return false;
                // Only the transform's pivot is tested, and only against the main camera, while
                // Unity counts a renderer as visible when its bounds are seen by any camera.
                Vector3 p = camera.WorldToScreenPoint(transform.position);
                return p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
            }
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 target;
        bool hasDestination;

        public Vector3 destination
        {
            get { return target; }
            set { target = value; hasDestination = true; }
        }

        // Straight toward the destination at speed, facing it.
        internal void move(float deltaTime)
        {
            if (!hasDestination) return;
            Vector3 way = target - transform.position;
            float distance = way.magnitude;
            if (distance < 1e-4f) return;
            float step = speed * deltaTime;
            transform.position = step >= distance ? target : transform.position + way / distance * step;
            Vector3 flat = new Vector3(way.x, 0f, way.z);
            if (flat.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, while Unity clears it once a clip that does
        /// not loop has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component { }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetInteger(string name, int value) { integers[name] = value; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public int GetInteger(string name) { int v; return integers.TryGetValue(name, out v) ? v : 0; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

        internal override Component copyTo(GameObject newOwner)
        {
            Animator a = (Animator)base.copyTo(newOwner);
            a.integers = new Dictionary<string, int>();
            a.bools = new Dictionary<string, bool>();
            return a;
        }
    }

    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

    public class AnimationClip : Object
    {
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        string playing;

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
        public AnimationClip GetClip(string name) { AnimationClip c; return clips.TryGetValue(name, out c) ? c : null; }

        // Plays the default clip.
        public bool Play()
        {
            if (clip == null) return false;
            playing = clips.FirstOrDefault(pair => pair.Value == clip).Key ?? clip.name;
            return true;
        }

        public bool Play(string name)
        {
            if (!clips.ContainsKey(name)) return false;
            playing = name;
            return true;
        }

        public void Stop() { playing = null; }
        /// <summary>
        /// This stays true until Stop or another Play call, while in Unity it turns false when a
        /// clip that does not loop ends.
        /// </summary>
        public bool isPlaying { get { return playing != null; } }
        public bool IsPlaying(string name) { return playing == name; }

        internal override Component copyTo(GameObject newOwner)
        {
            Animation a = (Animation)base.copyTo(newOwner);
            a.clips = new Dictionary<string, AnimationClip>(clips);
            a.playing = null;
            return a;
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored and no pixels are held, while Unity allocates a texture of
        /// that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    // Nothing is drawn: each call of the frame is kept in Engine.guiDraws for the host to read.
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            // The scale mode, alpha blending and aspect arguments are dropped; only the rectangle
            // and image are recorded.
            Engine.guiDraws.Add(new GUIDraw { position = position, image = image });
        }
    }
}
