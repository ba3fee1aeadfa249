/*
 * Holds mask constants; code inside namespace Global resolves LayerMask to this struct, not
 * UnityEngine's.
 */
using UnityEngine;

namespace Global
{
    public struct LayerMask
    {
        public const int Ground = 8;

        public const int Entity = 128;
        
        public const int Shelter = 1<<22;
    }
}
