// Stand-in for the game engine's UI module (UnityEngine.UI): the values that the scripts set and read.
// Button.onClick is wired by the host's scenes and called by its click command.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public System.Action<GameObject> onClick;
    }
}
