// Stand-in for UnityEngine.LayerMask: a bit mask of the 32 layers, with a name table the host or tests can set.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // Unity's built-in layers; the project's own layers are set with SetLayerName.
        private static readonly string[] _names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", ""
        };

        [SerializeField] private int m_Mask;

        public int value
        {
            get => m_Mask;
            set => m_Mask = value;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>
        /// Unity has no such call, since layer names come from project settings. Here it changes
        /// the one static table that every LayerToName, NameToLayer and GetMask call reads.
        /// </summary>
        public static void SetLayerName(int layer, string name)
        {
            if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException(nameof(layer));
            _names[layer] = name ?? "";
        }

        public static string LayerToName(int layer) => layer < 0 || layer > 31 ? "" : _names[layer];

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(_names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0) mask |= 1 << layer;
            }

            return mask;
        }

        internal static bool Contains(int mask, int layer) => (mask & (1 << layer)) != 0;

        public override string ToString() => m_Mask.ToString();
    }
}
