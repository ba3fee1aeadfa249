// Stand-in for UnityEngine.Canvas: UI root as plain state (render mode, sorting, camera); nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float planeDistance { get; set; } = 100f;
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        public Canvas rootCanvas => isRootCanvas ? this : transform.parent.GetComponentInParent<Canvas>().rootCanvas;

        // An overlay root canvas covers the screen: its centre is the screen's, so UI positions are screen pixels.
        internal override void OnAwake()
        {
            if (isRootCanvas && renderMode == RenderMode.ScreenSpaceOverlay)
                transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }

        public static void ForceUpdateCanvases() { }
    }
}
