// Stand-in for the Unity engine (not served by any registry): objects made of components and child
// transforms, their copying and destruction, vector and rotation values, random numbers, the
// Addressables loader and the networking server. Nothing is rendered or simulated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies the GameObject with its components and child transforms, and places the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            return copy;
        }

        /// <summary>
        /// Takes a component off its GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        internal Object MemberwiseCopy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name);
            copy.components.Clear();
            foreach (var component in components)
            {
                var clone = (Component)component.MemberwiseCopy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.children = transform.children.Select(child => child.gameObject.Copy().transform).ToList();
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Vector3 eulerAngles { get; set; }

        /// <summary>
        /// The direct child with this name, or null.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(child => child.gameObject.name == name);

        internal void Add(GameObject child) => children.Add(child.transform);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>
    /// Holds a rotation as the Euler angles it was made from; no rotation is ever computed here.
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity => default;

        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public static class Random
    {
        private static readonly System.Random Source = new System.Random();

        /// <summary>
        /// A float between min and max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)Source.NextDouble() * (max - min);
    }

    public class ParticleSystem : Component
    {
    }

    public class ParticleSystemRenderer : Component
    {
    }

    public class Light : Component
    {
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) where T : Object => new AsyncOperationHandle<T>(RoR2.GameAssets.Load<T>((string)key));
    }

    public struct AsyncOperationHandle<T>
    {
        private readonly T _result;

        public AsyncOperationHandle(T result) => _result = result;

        public T WaitForCompletion() => _result;
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static bool active { get; set; }

        /// <summary>
        /// Every object spawned on the server, in order, for the host to read.
        /// </summary>
        public static List<GameObject> spawned { get; } = new List<GameObject>();

        public static void Spawn(GameObject obj) => spawned.Add(obj);
    }
}
