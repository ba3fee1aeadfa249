/*
 * Registers no comparers: the startup hook that Unity runs at load has an empty body.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace FishNet.Serializing.Generated
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public static class GeneratedComparers___Internal
    {
        [RuntimeInitializeOnLoadMethod]
        private static void InitializeOnce()
        {
        }
    }
}
