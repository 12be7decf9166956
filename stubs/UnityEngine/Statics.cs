// Stand-in for the Unity engine: input, time, random draws, the application and the inspector's attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, W, A, S, D, R, UpArrow, DownArrow, LeftArrow, RightArrow, Escape }

    /// <summary>The start program sets, for each frame, what is held and what was pressed on it.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        public static bool buttonHeld, buttonPressed;
        public static Vector3 mousePosition = new Vector3(400, 300);

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static bool GetMouseButton(int button) => button == 0 && buttonHeld;

        public static bool GetMouseButtonDown(int button) => button == 0 && buttonPressed;

        /// <summary>-1, 0 or 1 from A/D or Left/Right, and S/W or Down/Up.</summary>
        public static float GetAxis(string axisName) =>
            axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : axisName == "Vertical" ? Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow)
            : 0;

        static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        /// <summary>The fixed frame time times the time scale.</summary>
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random draws = new System.Random();

        public static void InitState(int seed) => draws = new System.Random(seed);

        /// <summary>A whole number from min up to max, the maximum left out.</summary>
        public static int Range(int min, int max) => draws.Next(min, max);
    }

    public static class Application
    {
        /// <summary>Set by Quit: the start program ends after the frame.</summary>
        public static bool quitting;

        public static void Quit() => quitting = true;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
