// Stand-in for Unity's UI components (UnityEngine.UI): the fields that src/ sets, and each one's state
// in ToString for the example's show.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;

        public override string ToString() => "Image " + sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;

        public override string ToString() => "RawImage " + texture;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Font font;

        public override string ToString() => $"Text \"{text}\" {font}";
    }

    public class Button : Behaviour
    {
        public override string ToString() => enabled ? "Button" : "Button disabled";
    }

    public class GraphicRaycaster : Behaviour
    {
    }
}
