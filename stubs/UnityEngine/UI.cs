// Stand-in for UnityEngine.UI (uGUI): graphics, images, texts and layout groups as value holders.
namespace UnityEngine.UI
{
    /// <summary>
    /// Holds uGUI parts as plain values. Unlike Unity, Graphic.Rebuild does nothing here, and
    /// layout groups only store spacing without arranging their children.
    /// </summary>
    public enum CanvasUpdate
    {
        Prelayout,
        Layout,
        PostLayout,
        PreRender,
        LatePreRender
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;

        public virtual void Rebuild(CanvasUpdate update)
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        private readonly TextGenerator _generator = new TextGenerator();

        public string text { get; set; } = string.Empty;
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        public TextGenerator cachedTextGenerator => _generator;

        public override void Rebuild(CanvasUpdate update) => _generator.Populate(text, fontSize, rectTransform.sizeDelta.x);
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
