// Stand-in for the engine's UI package (UnityEngine.UI): only the members that src/ calls.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class ToggleGroup : Behaviour { }

    public class Toggle : Behaviour
    {
        bool on;
        public ToggleGroup group;

        /// <summary>Turning a toggle on turns the others of its group off.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                on = value;
                if (value && group != null)
                    foreach (var other in group.GetComponentsInChildren<Toggle>())
                        if (other != this) other.on = false;
            }
        }
    }

    public class InputField : Behaviour
    {
        static InputField focused, selected;
        public string text = "";
        public bool isFocused => focused == this;

        /// <summary>As in the engine, the focus moves at the end of the frame.</summary>
        public void Select() => selected = this;

        internal static void ApplyFocus()
        {
            if (selected) focused = selected;
            selected = null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build order, and what builds a scene by name: the example program's part.</summary>
        public static string[] scenesInBuild;
        public static System.Action<string> build;

        /// <summary>The old scene's objects go and the new one is built at the end of the frame.</summary>
        public static void LoadSceneAsync(string sceneName) => Engine.sceneToLoad = sceneName;
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.sceneToLoad = scenesInBuild[sceneBuildIndex];
    }
}
