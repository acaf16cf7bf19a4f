// STAND-IN for the Unity engine's UnityEngine assembly, not the engine: it lets the game's scripts
// build and run outside Unity. It holds only the members that the scripts and the example call.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // There is no scene here: nothing is loaded or unloaded, so both leave the object as it is.
        public static void Destroy(Object obj) { }
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Creates the component on this object and calls its Awake, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T { gameObject = this };
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, null);
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// One shared seeded generator, so InitState replays the same sequence.
    /// </summary>
    public static class Random
    {
        private static System.Random state = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => state.Next(minInclusive, maxExclusive);
        public static float value => (float)state.NextDouble();
        public static void InitState(int seed) => state = new System.Random(seed);
    }
}
