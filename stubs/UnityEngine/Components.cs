// Stand-in for Unity's Camera, Canvas, renderers, Animator, audio and asset types (Sprite, Texture2D, AudioClip, Font, Material): they keep what the game reads back; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
        public Camera worldCamera;
    }

    // An orthographic camera looking along +z; the screen is Screen.width x Screen.height, origin bottom-left.
    public class Camera : Behaviour
    {
        /// <summary>
        /// New cameras start orthographic here, while in Unity a new Camera is perspective until
        /// orthographic is set.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public float aspect => Screen.width / (float)Screen.height;

        // The first enabled camera on an active object tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                foreach (Camera cam in Object.FindObjectsOfType<Camera>())
                {
                    if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.tag == "MainCamera")
                        return cam;
                }
                return null;
            }
        }

        /// <summary>
        /// This always maps orthographically and ignores the orthographic flag, which Unity
        /// honours.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float w = Screen.width, h = Screen.height;
            return new Vector3(
                (position.x - c.x) / (orthographicSize * aspect) * w / 2f + w / 2f,
                (position.y - c.y) / orthographicSize * h / 2f + h / 2f,
                position.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float w = Screen.width, h = Screen.height;
            return new Vector3(
                (position.x - w / 2f) / (w / 2f) * (orthographicSize * aspect) + c.x,
                (position.y - h / 2f) / (h / 2f) * orthographicSize + c.y,
                position.z + c.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        private List<Vector3> positions = new List<Vector3>();

        public int positionCount
        {
            get => positions.Count;
            set
            {
                while (positions.Count < value) positions.Add(Vector3.zero);
                if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
            }
        }

        // Grows the line when the index is past its end.
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Count) positionCount = index + 1;
            positions[index] = position;
        }
    }

    // No animation runs.
    public class Animator : Behaviour
    {
        [NonSerialized] public float speed = 1f;

        public void Play(string stateName) { }

        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public class Sprite : Object
    {
        public Rect rect;

        /// <summary>
        /// The texture and pivot are ignored; unlike Unity's sprite, this one keeps only the rect.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect };
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }

        public void SetPixel(int x, int y, Color color) { }

        public void Apply() { }
    }

    // A name and a length; there is no sound data.
    public class AudioClip : Object
    {
        private int _samples;
        private int _frequency;

        public float length => _frequency > 0 ? _samples / (float)_frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip { _samples = lengthSamples, _frequency = frequency };
            clip.name = name;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        [NonSerialized] private bool _playing;

        public bool isPlaying => _playing;

        /// <summary>
        /// Nothing plays, and isPlaying stays true from then on. In Unity it turns false when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { _playing = true; }
    }

    public class Font : Object
    {
        public Font() { }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source != null ? source.name : ""; }
    }
}
