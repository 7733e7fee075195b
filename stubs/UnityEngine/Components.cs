// Stand-in for the Unity engine, not Unity's code: camera, 2D colliders, input, time and the components
// that only hold state (animator, audio, sprites).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static int button = -1;
        internal static KeyCode? key;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) => Input.button == button;
        public static bool GetKeyDown(KeyCode key) => Input.key == key;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => EngineHost.quit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Orthographic: orthographicSize is half the view's height in world units.
    public class Camera : Component
    {
        public float orthographicSize = 5;
        /// <summary>
        /// These are fixed at 1920 by 1080 here, unlike Unity, where they follow the screen or
        /// render target.
        /// </summary>
        public int pixelWidth = 1920, pixelHeight = 1080;

        public static Camera main =>
            EngineHost.Live().Where(g => g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float UnitsPerPixel => orthographicSize * 2 / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
        }
    }

    public class Canvas : Component
    {
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The stub always returns true and only subtracts the rect's position, ignoring its
        /// rotation and scale. Unity maps the point into the rect's local space and returns false
        /// when the ray misses its plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            var world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            localPoint = world - rect.position;
            return true;
        }
    }

    // A box of size around the transform's position.
    public class Collider2D : Component
    {
        /// <summary>
        /// In Unity size belongs to BoxCollider2D; here every collider is a box that ignores
        /// rotation, scale and offset.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Contains(Vector2 p) =>
            System.Math.Abs(p.x - transform.position.x) <= size.x / 2 && System.Math.Abs(p.y - transform.position.y) <= size.y / 2;

        internal bool Overlaps(Collider2D other) =>
            System.Math.Abs(transform.position.x - other.transform.position.x) < (size.x + other.size.x) / 2 &&
            System.Math.Abs(transform.position.y - other.transform.position.y) < (size.y + other.size.y) / 2;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) =>
            EngineHost.Live().SelectMany(g => g.components.OfType<Collider2D>()).FirstOrDefault(c => c.Contains(point));
    }

    public class Animator : Component
    {
        Dictionary<string, float> floats;

        public void SetFloat(string name, float value) => (floats ??= new Dictionary<string, float>())[name] = value;
        public float GetFloat(string name) => floats != null && floats.TryGetValue(name, out var value) ? value : 0;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public string sortingLayerName = "Default";
    }

    // Blank art: a sprite is only its name.
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }
}
