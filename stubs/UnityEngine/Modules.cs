// Stand-in for the Unity engine's UI, event system, scene management and audio modules, and for TextMesh Pro;
// not their code: the members that the game's scripts call.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Unlike Unity's, not a MonoBehaviour, so GetComponents&lt;MonoBehaviour&gt; never returns it.
    /// </summary>
    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = EngineHost.activeScene };
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
