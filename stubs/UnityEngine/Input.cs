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
                    new Resolution { width = 1280, height = 720 },
                    new Resolution { width = 1366, height = 768 },
                    new Resolution { width = 1920, height = 1080 },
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

    public enum TouchPhase { Moved = 1 }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly object s_Lock = new object();
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();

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

        /// <summary>No mouse or joystick here: the game reads only Mouse X, a simulated swipe.</summary>
        public static float GetAxis(string axisName) { lock (s_Lock) return s_SwipeX; }

        public static int touchCount { get { lock (s_Lock) return s_Swiping ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            lock (s_Lock)
                if (s_Swiping && index == 0) return new Touch { phase = TouchPhase.Moved };
            throw new ArgumentException("Index out of bounds.");
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        A = 97, B,
    }
}
