// Stands in for the Unity engine: its main loop, clock, screen and input. What the engine reads
// from the machine, the host sets here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // Runs one frame of the given length: Start where it is due, the bodies and contacts, then
        // Update on every script, then the coroutines, then OnGUI for layout and for repaint.
        public static void RunFrame(float seconds)
        {
            Screen.ApplyResolution();
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.levelTime += Time.deltaTime;

            Each(script =>
            {
                if (false == script.started)
                {
                    script.started = true;
                    script.Send("Start");
                }
            });
            Physics2D.Simulate();
            Each(script => script.Send("Update"));
            Each(script => script.RunCoroutines());
            GUI.labels.Clear();
            // OnGUI is called twice, to lay out and then to draw.
            foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = type };
                Each(script => script.Send("OnGUI"));
            }
            Input.EndFrame();
        }

        // Each enabled script of each active object, in the order they were made, passing over
        // those that a scene load has ended meanwhile.
        static void Each(Action<MonoBehaviour> step)
        {
            foreach (GameObject o in GameObject.scene.ToArray())
            {
                foreach (Component component in o.components.ToArray())
                {
                    MonoBehaviour script = component as MonoBehaviour;
                    if (script != null && script.enabled && o.activeSelf && false == o.destroyed)
                    {
                        step(script);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get { return (float)levelTime; } }

        internal static double levelTime;
        internal static int frameCount;
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        // The window's size and the monitor's resolution.
        public static int width = 1280;
        public static int height = 720;
        public static Resolution currentResolution = new Resolution { width = 1280, height = 720 };

        static Resolution? asked;

        // Takes effect at the next frame.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            asked = new Resolution { width = width, height = height };
        }

        internal static void ApplyResolution()
        {
            if (asked != null)
            {
                width = asked.Value.width;
                height = asked.Value.height;
                asked = null;
            }
        }
    }

    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // The touches of the frame.
        public static Touch[] touches = new Touch[0];

        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> held = new HashSet<string>();
        static HashSet<string> heldLastFrame = new HashSet<string>();

        public static int touchCount { get { return touches.Length; } }

        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return held.Contains(buttonName) && false == heldLastFrame.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return false == held.Contains(buttonName) && heldLastFrame.Contains(buttonName);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void SetButton(string buttonName, bool isHeld)
        {
            if (isHeld)
            {
                held.Add(buttonName);
            }
            else
            {
                held.Remove(buttonName);
            }
        }

        internal static void EndFrame()
        {
            heldLastFrame = new HashSet<string>(held);
        }
    }
}
