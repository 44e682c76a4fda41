// Stand-in for Unity's UnityEngine.UI.Graphic, MaskableGraphic, Image and Text: they hold their values;
// nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        // Sprites are blank here, so there is no native size to take.
        public void SetNativeSize() { }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }
}
