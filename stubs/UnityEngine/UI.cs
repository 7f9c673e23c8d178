// Stand-in for Unity's UnityEngine.UI (Graphic, Image, Text, Button, Slider...): plain data holders for the game's scripts.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public float colorMultiplier;
    }

    public class Selectable : MonoBehaviour
    {
        public Image image;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, colorMultiplier = 1f };
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        public float value;
    }
}
