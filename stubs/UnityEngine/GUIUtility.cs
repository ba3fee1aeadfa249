// Stand-in for UnityEngine.GUIUtility: the system clipboard as a plain string.
namespace UnityEngine
{
    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
