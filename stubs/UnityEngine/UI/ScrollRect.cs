// Stand-in for Unity's UnityEngine.UI.ScrollRect, LayoutElement and BaseVertexEffect: they hold their
// values; nothing is laid out or drawn. BaseVertexEffect is a plain base class here (the real one is obsolete).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        public MovementType movementType { get; set; } = MovementType.Elastic;
    }

    public class LayoutElement : UIBehaviour
    {
        public float minHeight { get; set; } = -1f;
    }

    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }
}
