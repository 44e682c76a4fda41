// Stand-in for Unity's UnityEngine.UIVertex (the fields the UI vertex effect reads and writes).
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
