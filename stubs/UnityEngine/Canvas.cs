// Stand-in for Unity's UnityEngine.Canvas and CanvasGroup: they hold their values; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
