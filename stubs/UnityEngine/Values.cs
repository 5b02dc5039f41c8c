// Stand-in for Unity's engine (not Unity itself): values, time, input and attributes, only what the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        /// <summary>
        /// A constant here; Unity's deltaTime is the last frame's actual duration.
        /// </summary>
        public const float deltaTime = 0.02f;
        internal static float time;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum KeyCode { W, A, S, D, Q, I, J, K, L, O, UpArrow, DownArrow, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        // The host presses a key; it counts for the next frame only.
        public static void Press(KeyCode key) => pressed.Add(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool anyKeyDown => pressed.Count > 0;

        /// <summary>
        /// Only keys pressed in this frame count, so a key gives one frame of input; Unity's value
        /// follows keys held down. Any axis other than "Vertical" reads 0 here, unlike Unity's
        /// "Horizontal".
        /// </summary>
        public static float GetAxisRaw(string axis)
        {
            if (axis != "Vertical") return 0;
            bool up = pressed.Contains(KeyCode.W) || pressed.Contains(KeyCode.UpArrow);
            bool down = pressed.Contains(KeyCode.S) || pressed.Contains(KeyCode.DownArrow);
            return (up ? 1 : 0) - (down ? 1 : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }
}
