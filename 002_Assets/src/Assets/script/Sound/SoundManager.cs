/*
 * Plays sound effects and background music through MasterAudio, scaling effect volume by the
 * game's effect setting and, for positioned sounds, by distance to the scene's AudioListener,
 * which Tick keeps looking up until it is found. A positioned sound with a speaker also publishes
 * an OnListenEvent, throttled to one per interval across all speakers. Music handles are kept by
 * name so they can be stopped, paused, resumed and re-volumed when the BGM setting changes between
 * OnEnterScene and OnQuitScene.
 */
using UnityEngine;
using BelmeLix.Data;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using MessagePipe;
using VContainer;
namespace BelmeLix.Sound
{
    [CreateAssetMenu(fileName = "SoundManager",menuName = "GARMEROFrame/Manager/SoundManager", order = 1)]
    public class SoundManager : ManagerBase<SoundManager>, ISoundManager
    {
        /// <summary>
        /// Absolute Time.time after which the next broadcast is allowed; at 0 the first broadcast
        /// always goes through.
        /// </summary>
        private float ListenBroadcastCD;

        private AudioListener _audioListener;

        public readonly float ListenBroadcastIntervel=0.3f;

        /// <summary>
        /// One PlaySoundResult per music name started by PlayMusic.
        /// </summary>
        private Dictionary<string, PlaySoundResult> musics;

        #region Injuet
        [Inject] private readonly IPublisher<OnListenEvent> _publisher;
        [Inject] private readonly GameData _gameData;

        #endregion
        public override void Initialize()
        {
            base.Initialize();
            musics=new Dictionary<string, PlaySoundResult>();
        }

        public override void OnEnterScene()
        {
            base.OnEnterScene();
            // Subscribed on each scene entry and removed in OnQuitScene, so the handler is never
            // attached twice.
            _gameData.GameSetting.BGMVolume.OnValueChanged+=SetBgmVolum;
        }

        public override void OnQuitScene()
        {
            base.OnQuitScene();
             _gameData.GameSetting.BGMVolume.OnValueChanged-=SetBgmVolum;
            StopAllMusic();
            // Cleared so that Tick finds the next scene's listener.
            _audioListener=null;
        }

        public void PlaySound(string soundName, Vector3? pos = null, float volume = 1, GameObject speaker = null, SoundSourceType? soundSourceType = null)
        {
            // For example, volume 0.5 with an effect setting of 0.8 gives 0.4.
            float volumeRate = volume * _gameData.GameSetting.FxSoundVolume.Value;

            if (!string.IsNullOrEmpty(soundName))
            {
                if (pos != null)
                {
                    float soundVolume = 1;

                    if (_audioListener != null)
                    {
                        float distance = Vector3.Distance(pos.Value, _audioListener.transform.position);
                        float maxDistance = 10;
                        // Linear falloff reaching silence at 10 units: a listener 4 units away
                        // with volumeRate 0.4 gives (1 - 0.4) * 0.4 = 0.24, and 10 units or more
                        // gives 0.
                        soundVolume = Mathf.Clamp(1 - distance / maxDistance, 0, 1) * volumeRate;
                    }

                    MasterAudio.PlaySound(soundName, soundVolume);

                    if (speaker != null)
                    {
                        // Listeners receive the attenuated volume, and the source type defaults to
                        // Enemy.
                        BroadcastSound(speaker, soundSourceType == null ? SoundSourceType.Enemy : soundSourceType.Value, soundVolume);
                    }
                }
                else
                {
                    MasterAudio.PlaySound(soundName, volumeRate);
                }
            }
        }

        private void BroadcastSound(GameObject speaker, SoundSourceType soundSourceType, float volume)
        {
            //发布子物体监听事件
            if (speaker != null && Time.time >= ListenBroadcastCD && volume >=0.1f)
            {
                _publisher.Publish(new OnListenEvent(speaker, soundSourceType, volume));
                ListenBroadcastCD = ListenBroadcastIntervel + Time.time;
            }
        }

        public void PlayMusic(string soundName)
        {
            // A name that is already playing is ignored, so a track restarts only after StopMusic.
            if (!musics.ContainsKey(soundName))
            {   
                // Starts at the current BGM volume; later changes arrive through SetBgmVolum.
                musics.Add(soundName,MasterAudio.PlaySound(soundName,_gameData.GameSetting.BGMVolume.Value));
            }
        }

        public void StopMusic(string name)
        {
            if (musics.ContainsKey(name))
            {   musics[name].ActingVariation.Stop();
                musics.Remove(name);
            }
        }

        public void StopAllMusic()
        {
            foreach (var i in musics)
            {   i.Value.ActingVariation.Stop();

            }
            // Cleared after the loop because a dictionary cannot be modified inside its own
            // foreach.
            musics.Clear();
        }

        public void PauseAllBackGround()
        {
            foreach (var i in musics)
            {   
                i.Value.ActingVariation.Pause();

            }
        }

        public void ResumeAllBackGround()
        {
            foreach (var i in musics)
            {
                i.Value.ActingVariation.Unpause();

            }
        }

        private void FindAudioListener()
        {
            if(_audioListener==null)
            {
                // Tick calls this every frame, but the search only runs while no listener is held.
                _audioListener=FindAnyObjectByType<AudioListener>();
            }
        }

        public override void Tick()
        {
            FindAudioListener();
        }

        private void SetBgmVolum(float volume)
        {
            foreach (var i in musics)
            { 
                i.Value.ActingVariation.AdjustVolume(volume);
            }
        }

        public override void OnQuitGame()
        {
            // Reset so that a stale time cannot block the first broadcast of a new session.
            ListenBroadcastCD=0;
            StopAllMusic();
            // Also stops sounds that this manager does not track in musics.
            MasterAudio.StopEverything();
        }
    }
}
