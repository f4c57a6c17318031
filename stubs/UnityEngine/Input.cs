// Part of the plain stand-in for the Unity engine (Unity is not rebuilt): Screen, Input and key codes, with only
// the members the game calls. There is no keyboard or touch screen: the host presses keys with Input.SimulateKey and swipes with Input.SimulateSwipe.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        static int s_Width = 1920;
        static int s_Height = 1080;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static bool fullScreen { get; set; }

        /// <summary>The display's modes, smallest first (the last is the largest), as Unity's.</summary>
        public static Resolution[] resolutions
        {
            get
            {
                return new[]
                {
                    new Resolution { width = 1280, height = 720, refreshRate = 60 },
                    new Resolution { width = 1366, height = 768, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 },
                };
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width <= 0 || height <= 0) return;
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
        }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly object s_Lock = new object();
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        static readonly string[] s_Axes = { "Horizontal", "Vertical", "Fire1", "Fire2", "Fire3", "Jump", "Mouse X", "Mouse Y", "Mouse ScrollWheel", "Submit", "Cancel" };

        /// <summary>For the host: the key is down (GetKeyDown and GetKey true) until the end of the current frame.</summary>
        public static void SimulateKey(KeyCode key) { lock (s_Lock) s_Pressed.Add(key); }

        static float s_SwipeX;
        static bool s_Swiping;

        /// <summary>For the host: one finger moves across the screen during the current frame (Mouse X = dx, as Unity reports a touch drag).</summary>
        public static void SimulateSwipe(float dx) { lock (s_Lock) { s_Swiping = true; s_SwipeX = dx; } }

        /// <summary>For the engine's frame loop, at the end of each frame: simulated keys and touches are released.</summary>
        public static void EndFrame() { lock (s_Lock) { s_Pressed.Clear(); s_Swiping = false; s_SwipeX = 0; } }

        public static bool GetKey(KeyCode key) { lock (s_Lock) return s_Pressed.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { lock (s_Lock) return s_Pressed.Contains(key); }

        /// <summary>No mouse or joystick here: the default axes read 0 (Mouse X: a simulated swipe); unknown names throw as Unity's.</summary>
        public static float GetAxis(string axisName)
        {
            if (Array.IndexOf(s_Axes, axisName) < 0) throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            lock (s_Lock) return axisName == "Mouse X" ? s_SwipeX : 0f;
        }

        public static int touchCount { get { lock (s_Lock) return s_Swiping ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            lock (s_Lock)
                if (s_Swiping && index == 0) return new Touch { fingerId = 0, phase = TouchPhase.Moved };
            throw new ArgumentException("Index out of bounds.");
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
    }
}
