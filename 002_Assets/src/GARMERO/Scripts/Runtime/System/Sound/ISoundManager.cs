/*
 * Declares sound playback, named music control, and pausing or resuming background audio.
 */
using GARMERO.GameProgress;
using UnityEngine;

namespace GARMERO.Sound
{
    public interface ISoundManager
    {
        /// <summary>
        /// Only the name is required; position, speaker and source type default to null, and volume
        /// defaults to 1.
        /// </summary>
        void PlaySound(string soundName, Vector3? pos = null, float volume = 1, GameObject speaker = null,
            SoundSourceType? soundSourceType = null);

        void PlayMusic(string soundName);

        void StopMusic(string name);

        void StopAllMusic();
        
        void PauseAllBackGround();

        void ResumeAllBackGround();
    }
}
