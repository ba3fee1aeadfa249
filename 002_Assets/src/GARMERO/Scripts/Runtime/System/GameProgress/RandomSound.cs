/*
 * Pairs a sound name with a float weight.
 */
namespace GARMERO.GameProgress
{
    public struct RandomSound
    {
        public float weight;
        public string sound;
    }
}
