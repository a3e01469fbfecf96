// Stand-in for Unity's built-in components and attributes (namespace UnityEngine): audio, animation,
// rendering, camera, immediate-mode GUI, 2D colliders and the inspector attributes. Not Unity: art and
// sound are blank placeholders, and only the members the game's scripts and the host call are here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool playing;
        float startedAt;

        /// <summary>
        /// With no clip, Play leaves this true until Stop, while Unity plays nothing; a clip's end
        /// is judged on Time.time, which timeScale scales, unlike Unity's audio.
        /// </summary>
        public bool isPlaying => playing && (loop || clip == null || Time.time - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() => playing = false;
    }

    public class AudioListener : Behaviour { }

    public class Animator : Behaviour
    {
        public readonly List<string> Triggers = new List<string>();
        public void SetTrigger(string name) => Triggers.Add(name);
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public readonly Dictionary<string, Vector4> Vectors = new Dictionary<string, Vector4>();
        public void SetVector(string name, Vector4 value) => Vectors[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material ownMaterial;
        public Material material { get => ownMaterial ?? (ownMaterial = new Material()); set => ownMaterial = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Canvas : Behaviour { }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The last label drawn, for the host to print.</summary>
        public static string lastLabel;
        /// <summary>
        /// Draws nothing, unlike Unity: only the text of the latest call is kept, so each label
        /// overwrites the one before.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => lastLabel = text;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Scale, rotation and collider offsets are ignored, though Unity's physics applies them;
        /// shapes that only touch at an edge do not overlap, since every test is a strict
        /// less-than.
        /// </summary>
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            if (this is CircleCollider2D c && other is CircleCollider2D d)
                return Vector3.Distance(a, b) < c.radius + d.radius;
            if (this is BoxCollider2D e && other is BoxCollider2D f)
                return Math.Abs(a.x - b.x) < (e.size.x + f.size.x) / 2 && Math.Abs(a.y - b.y) < (e.size.y + f.size.y) / 2;
            var circle = (CircleCollider2D)(this is CircleCollider2D ? this : other);
            var box = (BoxCollider2D)(this is BoxCollider2D ? this : other);
            Vector3 centre = circle.transform.position, corner = box.transform.position;
            var nearest = new Vector3(Mathf.Clamp(centre.x, corner.x - box.size.x / 2, corner.x + box.size.x / 2),
                Mathf.Clamp(centre.y, corner.y - box.size.y / 2, corner.y + box.size.y / 2), centre.z);
            return Vector3.Distance(nearest, centre) < circle.radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
