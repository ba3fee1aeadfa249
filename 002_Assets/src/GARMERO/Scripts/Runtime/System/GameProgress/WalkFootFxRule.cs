/*
 * Pairs a target tag name with the foot effects and sounds used for walking.
 */
namespace GARMERO.GameProgress
{
   public struct WalkFootFxRule
    {
        public string AimTagName;
    
        public FxData[] FootFx;
        public SoundData[] SoundData;
    }
}
