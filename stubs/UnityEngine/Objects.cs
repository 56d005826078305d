// Stand-in for the Unity engine: game objects, their components, transforms, cameras and 2D colliders.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        // Active only while it and all its parents are active.
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found) return found;
            return default;
        }

        // An active object by its name, or null.
        public static GameObject Find(string name) => all.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        // The once-only messages (Awake, Start) already sent.
        internal readonly HashSet<string> sent = new HashSet<string>();

        // Calls the method of that name that the script declares, as Unity sends its messages.
        internal void Send(string message, object argument = null)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }
    }

    // Parents are neither turned nor scaled here, so a world position is the parent's plus the local one.
    public class Transform : Component
    {
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles { get; set; }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set { var world = position; parentTransform = value; position = world; }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // The objects moved this way are not turned, so their own axes are the world's.
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public class Camera : Component
    {
        public int targetDisplay { get; set; }
    }

    public class Collider2D : Component
    {
        public bool isTrigger { get; set; }
    }

    // The radius is scaled by the object's scale x.
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }
}
