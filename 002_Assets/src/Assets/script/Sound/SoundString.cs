/*
 * Holds a fixed sound name for UI button clicks.
 */
using UnityEngine;

namespace BelmeLix.Sound
{
    public static class SoundString
    {

        public static string UIClick {get{ return "Sound_buttonclick"; }  }
    }

}
