// Stand-in for Unity's UnityEngine.Camera. Nothing is rendered. Camera.main is the first enabled camera
// on an active object, preferring one whose object is named "MainCamera". ScreenToWorldPoint is an
// orthographic mapping of one world unit per screen pixel, the screen centre at the camera's position.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (!c.enabled) continue;
                    if (c.gameObject.name == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public void Render() { }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + position.x - Screen.width / 2f, p.y + position.y - Screen.height / 2f, p.z + position.z);
        }
    }
}
