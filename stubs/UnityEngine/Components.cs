// Stands in for the Unity engine: the camera, and the parts that draw or sound. Nothing is drawn
// or heard; they keep what the scripts set, and GUI keeps the frame's labels for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        // The camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                GameObject found = GameObject.scene.Find(o => o.activeSelf && o.tag == "MainCamera");
                return found == null ? null : found.GetComponent<Camera>();
            }
        }

        // Maps screen pixels to the world through an orthographic view around the camera, in the
        // part of the screen that rect gives it.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float viewWidth = rect.width * Screen.width;
            float viewHeight = rect.height * Screen.height;
            float x = ((position.x - rect.x * Screen.width) / viewWidth * 2 - 1) * orthographicSize * viewWidth / viewHeight;
            float y = ((position.y - rect.y * Screen.height) / viewHeight * 2 - 1) * orthographicSize;
            return new Vector3(transform.position.x + x, transform.position.y + y, transform.position.z + position.z);
        }
    }

    public class Sprite
    {
    }

    public class Texture2D
    {
    }

    public class AudioClip
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TrailRenderer : Component
    {
        public Color startColor = Color.white;

        public void Clear()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public enum TextAnchor
    {
        UpperLeft
    }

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

    public enum EventType
    {
        Layout,
        Repaint
    }

    // The event that OnGUI is called for.
    public class Event
    {
        public static Event current;
        public EventType type;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        // The labels drawn in this frame's repaint.
        public static readonly List<string> labels = new List<string>();

        public static void DrawTexture(Rect position, Texture2D image)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (Event.current.type == EventType.Repaint)
            {
                labels.Add(text);
            }
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshPro : Behaviour
    {
        public string text = "";
    }
}
