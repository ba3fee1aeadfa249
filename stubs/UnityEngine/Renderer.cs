// Stand-in for UnityEngine.Renderer and SpriteRenderer: what would be drawn, kept as plain state (nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }
}
