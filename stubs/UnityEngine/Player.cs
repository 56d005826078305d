// Stand-in for the Unity engine: the player's side, that is time, input, log, displays, quitting,
// and Engine, which the host calls to run a frame as the Unity player would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Return, Space, R, M, S, H, Escape }

    // Keys and buttons pressed for one frame, and axes held until changed, as the host sets them.
    public static class Input
    {
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<string> buttons = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);

        public static void PressKey(KeyCode key) => keys.Add(key);
        public static void PressButton(string buttonName) => buttons.Add(buttonName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame() { keys.Clear(); buttons.Clear(); }
        internal static void Clear() { EndFrame(); axes.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // The host stops when it hears this.
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public class Display
    {
        public static Display[] displays = { new Display(true) };

        internal Display(bool active) => this.active = active;

        public bool active { get; private set; }
        public void Activate() => active = true;
    }

    public static class Engine
    {
        internal static readonly List<Component> components = new List<Component>();
        private static readonly HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        // An empty scene with no keys held and that many displays, the first one active.
        public static void NewScene(int displays)
        {
            GameObject.all.Clear();
            components.Clear();
            touching.Clear();
            Input.Clear();
            Display.displays = Enumerable.Range(0, displays).Select(i => new Display(i == 0)).ToArray();
        }

        // Awake once, before any Start, then Start once, then Update, on each behaviour of an active
        // object in the order they were added; then contacts; then the keys of this frame are let go.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var behaviours = components.OfType<MonoBehaviour>().ToList();
            foreach (var message in new[] { "Awake", "Start" })
                foreach (var behaviour in behaviours)
                    if (behaviour.gameObject.activeInHierarchy && behaviour.sent.Add(message)) behaviour.Send(message);
            foreach (var behaviour in behaviours)
                if (behaviour.sent.Contains("Start") && behaviour.gameObject.activeInHierarchy) behaviour.Send("Update");
            Contacts();
            Input.EndFrame();
        }

        // Circle colliders on active objects that start to overlap enter each other once, until they part.
        private static void Contacts()
        {
            var colliders = components.OfType<CircleCollider2D>().Where(c => c.gameObject.activeInHierarchy).ToList();
            touching.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2) || !Overlap(pair.Item1, pair.Item2));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j]) && touching.Add((colliders[i], colliders[j])))
                    {
                        Enter(colliders[i], colliders[j]);
                        Enter(colliders[j], colliders[i]);
                    }
        }

        private static bool Overlap(CircleCollider2D a, CircleCollider2D b)
        {
            var d = a.transform.position - b.transform.position;
            float reach = a.radius * Math.Abs(a.transform.localScale.x) + b.radius * Math.Abs(b.transform.localScale.x);
            return d.x * d.x + d.y * d.y < reach * reach;
        }

        private static void Enter(Collider2D self, Collider2D other)
        {
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (self.isTrigger || other.isTrigger) behaviour.Send("OnTriggerEnter2D", other);
                else behaviour.Send("OnCollisionEnter2D", new Collision2D(other.gameObject));
        }
    }
}
