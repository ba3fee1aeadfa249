/*
 * Plays a sound with an optional position, a volume defaulting to 1, an optional speaker and an
 * optional source category.
 */
using GARMERO.GameProgress;
using UnityEngine;

public interface ISound
{
    void PlaySound(Vector3? pos = null, float volume = 1, GameObject speaker = null,
        SoundSourceType? soundSourceType = null);
}
