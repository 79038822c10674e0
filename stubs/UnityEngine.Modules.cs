// Stand-in for the Unity engine's modules that the game's scripts name: UI, scene management, the event
// system and assertions. Only the members that the scripts (or the example, as the Unity player) call.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Button : Behaviour { public bool interactable = true; }
    public class Scrollbar : Behaviour { public float value; }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
        public Sprite sprite;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        // Takes effect after the current frame, as in Unity.
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        public static Scene GetSceneAt(int index) => new() { name = Engine.Scene };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
    public class StandaloneInputModule : Behaviour { public bool forceModuleActive; }
}

namespace UnityEngine.Assertions
{
    // Named by a using in AlphaButtonClickMask; nothing of it is called.
    public static class Assert { }
}
