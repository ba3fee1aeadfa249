/*
 * Forwards a sound request to the manager, with defaults of full volume, no speaker and
 * SoundSourceType.None.
 */
using GARMERO.Sound;
using UnityEngine;

public static class ISoundManagerExtention {
    public static void PlaySound(this ISoundManager soundManager, string soundName, Vector3 pos, float volume = 1, GameObject speaker = null, SoundSourceType? soundSourceType = SoundSourceType.None) {
        soundManager.PlaySound(soundName, pos, volume, speaker, soundSourceType);
    }
}
