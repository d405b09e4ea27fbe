// Stand-in for the Unity engine: only the members that Ads.cs calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<Object> created = new List<Object>();
        public string name;
        public Object() { created.Add(this); }
        public static implicit operator bool(Object target) => target != null;
        public static Object FindObjectOfType(Type type) => created.Find(type.IsInstanceOfType);
        // No scene is ever loaded here.
        public static void DontDestroyOnLoad(Object target) => Debug.Log(target.name + " is kept across scene loads");
    }

    public class Component : Object { public GameObject gameObject; }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        public GameObject(string name) { this.name = name; }
        public T AddComponent<T>() where T : Component, new() => new T { gameObject = this };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    // The host advances it.
    public static class Time { public static float timeSinceLevelLoad; }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The Android device and its plugins are not here: a call is written to standard output.
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }
}
