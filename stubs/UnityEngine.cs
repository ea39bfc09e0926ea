/*
 * Stand-in for the game's Unity engine, which can't be had here; not a rebuild. It holds the engine
 * types that the plug-in uses and a plain frame loop: AddComponent calls the new component's Awake,
 * and Time.Step calls each live component's Update, then each Invoke whose time has come. Like the
 * engine, it finds these methods by name, private ones included.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
        public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        // Objects here have no parent, so the local position is the position.
        public Vector3 localPosition => position;
    }

    public class GameObject
    {
        public Transform transform = new Transform();
        private readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            Time.live.Add(component);
            Time.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Time.invokes.Add((this, methodName, Time.time + time));
    }

    public class Rigidbody
    {
        // The game's gravity vector of this body, which NewMovement.SwitchGravity sets.
        internal Vector3 gravity = new Vector3(0, -40, 0);
        public Vector3 GetGravityVector() => gravity;
    }

    public static class Time
    {
        internal static float time;
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<(Component target, string method, float at)> invokes = new List<(Component, string, float)>();

        // Steps one frame of the given length.
        public static void Step(float seconds)
        {
            time += seconds;
            foreach (Component c in live.ToArray())
                Call(c, "Update");
            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.at > time)
                    continue;
                invokes.Remove(invoke);
                Call(invoke.target, invoke.method);
            }
        }

        internal static void Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
    }
}
