// Stand-in for Master Audio (DarkTonic.MasterAudio): sounds are not heard; each play, stop and volume change is logged with Debug.Log.
using System.Globalization;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        // Bumped by StopEverything; variations started before it count as stopped.
        internal static int Generation;

        public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f)
        {
            if (string.IsNullOrEmpty(sType)) return null;
            Debug.Log("MasterAudio play '" + sType + "' volume " + Format(volumePercentage));
            var variation = new SoundGroupVariation(sType, volumePercentage);
            return new PlaySoundResult { SoundPlayed = true, ActingVariation = variation };
        }

        public static void StopEverything()
        {
            Generation++;
            Debug.Log("MasterAudio stop everything");
        }

        internal static string Format(float volume) => volume.ToString("0.###", CultureInfo.InvariantCulture);
    }

    public class PlaySoundResult
    {
        public bool SoundPlayed { get; set; }
        public bool SoundScheduled { get; set; }
        public SoundGroupVariation ActingVariation { get; set; }
    }

    // One voice of a sound group, as handed back by PlaySound.
    public class SoundGroupVariation
    {
        private readonly int _generation;
        private bool _stopped;

        internal SoundGroupVariation(string soundGroupName, float volume)
        {
            SoundGroupName = soundGroupName;
            Volume = volume;
            _generation = MasterAudio.Generation;
        }

        public string SoundGroupName { get; }
        public float Volume { get; private set; }
        public bool IsPaused { get; private set; }
        /// <summary>
        /// A variation never finishes by itself here: IsPlaying stays true until Stop or
        /// StopEverything, whereas in Master Audio it ends when its clip does.
        /// </summary>
        public bool IsPlaying => !_stopped && _generation == MasterAudio.Generation;

        public void Stop()
        {
            if (!IsPlaying) return;
            _stopped = true;
            Debug.Log("MasterAudio stop '" + SoundGroupName + "'");
        }

        public void Pause()
        {
            if (!IsPlaying || IsPaused) return;
            IsPaused = true;
            Debug.Log("MasterAudio pause '" + SoundGroupName + "'");
        }

        public void Unpause()
        {
            if (!IsPlaying || !IsPaused) return;
            IsPaused = false;
            Debug.Log("MasterAudio unpause '" + SoundGroupName + "'");
        }

        public void AdjustVolume(float volumePercentage)
        {
            Volume = volumePercentage;
            Debug.Log("MasterAudio volume '" + SoundGroupName + "' " + MasterAudio.Format(volumePercentage));
        }
    }

    // Inspector dropdown of sound group names; no effect at run time.
    public class SoundGroupAttribute : PropertyAttribute
    {
    }
}
