/*
 * Pairs a target tag name with the effect and sound data used for a bullet impact.
 */
using GARMERO.GameProgress;

namespace GARMERO
{
    public struct BulletImpactRule
    {
        public string aimTagName;

        public FxData[] fx;
        public SoundData[] SoundData;
    }
}
