// Stand-in for the Unity engine, not Unity's code: the player loop that the example drives, one call a frame:
// Awake as objects become active, Start, Update, coroutines, 2D overlaps, deferred Destroy, then scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Every frame counts as exactly 1/60 second, unlike Unity, where deltaTime is measured.
        /// </summary>
        public const float FrameTime = 1f / 60;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static Action<string> SceneLoaded;
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static string activeScene = "", pendingScene;
        static List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;

        internal class Routine
        {
            public IEnumerator steps;
            public float wait;
            public int born;
        }

        // Scene objects that are not prefabs, active or not.
        public static List<GameObject> Objects => objects.Where(g => !Root(g).prefab).ToList();

        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void Reset()
        {
            foreach (var g in objects.ToList()) Kill(g);
            doomed.Clear();
            contacts.Clear();
            Errors.Clear();
            activeScene = "";
            pendingScene = null;
            quit = false;
            Time.timeScale = 1;
            Input.mousePosition = default;
        }

        // One frame. ui stands for the event system's input: it runs after Start and before Update.
        public static void Frame(Action ui = null)
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            foreach (var b in Behaviours().Where(b => !b.started && Active(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            if (Input.button == 0 && Camera.main != null)
            {
                var hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (hit != null) foreach (var b in hit.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnMouseDown");
            }
            if (ui != null) Call(ui);
            foreach (var b in Behaviours().Where(b => b.started && Active(b))) Send(b, "Update");
            foreach (var b in Behaviours())
                foreach (var r in b.routines.ToList())
                    if (r.born != frame && b.routines.Contains(r) && (r.wait -= Time.deltaTime) <= 1e-4f) Step(b, r);
            // Overlaps are checked once per frame, after Update and coroutines, unlike Unity,
            // which sends physics messages in its fixed step before Update.
            Touch();
            Flush();
            if (pendingScene != null) Load();
            Input.button = -1;
            Input.key = null;
        }

        internal static GameObject Root(GameObject g)
        {
            var t = g.transform;
            while (t.parent is not null) t = t.parent;
            return t.gameObject;
        }

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static IEnumerable<GameObject> Live() => Objects.Where(g => g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Active(MonoBehaviour b) => !b.Dead && b.gameObject.activeInHierarchy;

        internal static void Wake(GameObject g)
        {
            if (building || Root(g).prefab) return;
            foreach (var b in Tree(g).Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (b.awoken) continue;
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Call(() => method.Invoke(b, method.GetParameters().Length == 0 ? null : args));
        }

        // A script's exception is logged and the game goes on, as in Unity.
        internal static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors.Add(e);
                Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0]);
            }
        }

        internal static void Run(MonoBehaviour b, IEnumerator steps)
        {
            var r = new Routine { steps = steps, born = frame };
            b.routines.Add(r);
            Step(b, r);
        }

        static void Step(MonoBehaviour b, Routine r)
        {
            bool more = false;
            Call(() => more = r.steps.MoveNext());
            if (!more) b.routines.Remove(r);
            else r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
        }

        // 2D overlaps of active colliders: each pair that begins or ends is told to both objects.
        static void Touch()
        {
            var colliders = Live().SelectMany(g => g.components.OfType<Collider2D>()).ToList();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
            var begun = now.Except(contacts).ToList();
            var ended = contacts.Except(now).ToList();
            contacts = now;
            foreach (var (a, b) in begun) Contact(a, b, "Enter");
            foreach (var (a, b) in ended) Contact(a, b, "Exit");
        }

        static void Contact(Collider2D a, Collider2D b, string phase)
        {
            // Any two overlapping colliders are reported with no Rigidbody2D needed, unlike Unity,
            // which sends these messages only when one of the pair has a Rigidbody2D.
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (!self.Dead)
                    foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (trigger) Send(behaviour, "OnTrigger" + phase + "2D", other);
                        else Send(behaviour, "OnCollision" + phase + "2D", new Collision2D(other.gameObject));
        }

        static void Flush()
        {
            var list = doomed.ToList();
            doomed.Clear();
            foreach (var o in list)
                if (o is GameObject g) Kill(g);
                else if (o is Component c && !(c is Transform))
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
        }

        /// <summary>
        /// This sends no OnDisable or OnDestroy, unlike Unity; it only unlinks the objects and
        /// clears their coroutines.
        /// </summary>
        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform) Kill(child.gameObject);
            g.destroyed = true;
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var b in g.components.OfType<MonoBehaviour>()) b.routines.Clear();
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!Scenes.TryGetValue(name, out var build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (var g in objects.Where(g => g.transform.parent is null && !g.kept).ToList()) Kill(g);
            activeScene = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Wake(g);
            SceneLoaded?.Invoke(name);
            Flush();
        }

        // Instantiate: the whole hierarchy with every component and its fields, references inside it pointed at the clones.
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every field is copied, unserialized private ones too, and arrays and
                        // lists are shared with the original. Unity's Instantiate copies only
                        // serialized fields and gives each copy its own collections.
                        var value = field.GetValue(pair.Key);
                        if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                        field.SetValue(pair.Value, value);
                    }
            Wake(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType());
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // The host's input: pressed for the one frame that follows.
        public static void Press(int button, Vector3 worldPoint)
        {
            var camera = Camera.main;
            Input.mousePosition = camera != null ? camera.WorldToScreenPoint(worldPoint) : worldPoint;
            Input.button = button;
        }

        public static void Press(KeyCode key) => Input.key = key;
    }
}
