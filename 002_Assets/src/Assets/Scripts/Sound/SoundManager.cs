/*
 * Plays sound effects and background music through MasterAudio, scaling them by the BGM and effect
 * volumes from game settings. OnEnterScene reads both volumes and subscribes to their changes, and
 * OnQuitScene unsubscribes and stops the music. Positional effects fade linearly with distance to
 * an AudioListener that Tick looks up lazily. Effects with a speaker are published as
 * OnListenEvent under a shared cooldown. Music is tracked by name in a dictionary, so each track
 * starts once and can be stopped, paused, resumed or re-volumed as a group.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using GARMERO;
using GARMERO.Combat;
using GARMERO.Pool;
using MessagePipe;
using UnityEngine;
using VContainer;
using Random = System.Random;

namespace GARMERO.Sound
{
    public static class SoundString
    {
        public static string UIClick=>"Sound_buttonclick";
    }
    [CreateAssetMenu(fileName = "SoundManager", menuName = "GARMEROFrame/Manager/SoundManager", order = 1)]
    public class SoundManager : ManagerBase<SoundManager>, ISoundManager
    {
        /// <summary>
        /// Distance at which a positional sound fades to zero; for example, at 5 units the factor
        /// is 1 - 5/20 = 0.75.
        /// </summary>
        public readonly float MaxListenDistance = 20;
        public readonly float ListenBroadcastIntervel = 0.3f;
        /// <summary>
        /// Time.time before which BroadcastSound publishes nothing; OnQuitGame resets it to 0.
        /// </summary>
        private float ListenBroadcastCD;
        public float BgmValue
        {
            get { return _bgmValue; }
            // Setting the value also pushes it to every tracked music entry at once.
            set
            {
                _bgmValue = value;
                SetBgmVolum(_bgmValue);
            }
        }

        public float FxSoundValue;

        [Inject] private readonly IPublisher<OnListenEvent> _publisher;
        [Inject] private readonly GameData _gameData;
        
        private AudioListener _audioListener;
        private Dictionary<string, PlaySoundResult> musics;
        public override void Initialize()
        {
            base.Initialize();
            musics = new Dictionary<string, PlaySoundResult>();
        }

        public override void OnEnterScene()
        {
            base.OnEnterScene();
            // The returned value becomes the starting volume, and OnBgmChange is registered so
            // that later changes go through the BgmValue setter.
            BgmValue = GameSetting.SubSettingChange<float>("BGMVolume", OnBgmChange);
            FxSoundValue = GameSetting.SubSettingChange<float>("FxSoundVolume", OnFxSoundChange);
        }

        public override void OnQuitScene()
        {
            base.OnQuitScene();
            StopAllMusic();
            // Cleared so that Tick looks up the next scene's listener instead of keeping a
            // destroyed one.
            _audioListener = null;
            GameSetting.UnSubSettingChange<float>("BGMVolume", OnBgmChange);
            GameSetting.UnSubSettingChange<float>("FxSoundVolume", OnFxSoundChange);
        }

        private void OnBgmChange(float bgm)
        {
            BgmValue = bgm;
        }
    
        private void OnFxSoundChange(float fx)
        {
            FxSoundValue = fx;
        }

        public void PlaySound(string soundName, Vector3? pos = null, float volume = 1f, GameObject speaker = null,
            SoundSourceType? soundSourceType = null)
        {
            var finalVolume = volume * FxSoundValue;
            if (soundName!=null && soundName.Length > 0)
            {
                if (pos.HasValue)
                {
                    var audioVolume = 1f;
                    if (_audioListener != null)
                    {
                        var distance = Vector3.Distance(pos.Value, _audioListener.transform.position);
                        // For example, at distance 10 with finalVolume 0.8 this gives (1 - 0.5) *
                        // 0.8 = 0.4; at 20 units or more the clamp gives 0.
                        audioVolume = Mathf.Clamp(1 - (distance / MaxListenDistance), 0, 1) * finalVolume;
                    }

                    MasterAudio.PlaySound(soundName, audioVolume);
                    if (speaker != null)
                    {
                        // The listen event carries the distance-attenuated volume, and the source
                        // type defaults to Notification when none is passed.
                        BroadcastSound(speaker, soundSourceType?? SoundSourceType.Notification,audioVolume);
                    }
                }
                else
                {
                    MasterAudio.PlaySound(soundName,finalVolume);
                }
            }
        }

        private void BroadcastSound(GameObject speaker, SoundSourceType soundSourceType,float volume)
        {
            // The cooldown is shared by all speakers, so at most one event goes out per 0.3 s
            // overall, and sounds quieter than 0.1 are never published.
            if (speaker!=null && Time.time >= ListenBroadcastCD && volume >= 0.1f)
            {
                _publisher.Publish(new OnListenEvent(speaker,soundSourceType,volume));
                ListenBroadcastCD = ListenBroadcastIntervel + Time.time;
            }
        }

        public void PlayMusic(string soundName)
        {
            // A name that is already tracked is ignored, so repeated calls neither restart the
            // track nor start a duplicate.
            if (!musics.ContainsKey(soundName))
            {
                var activer = MasterAudio.PlaySound(soundName,BgmValue);
                musics.Add(soundName, activer);
            }
        }

        public void StopMusic(string name)
        {
            if (musics.ContainsKey(name))
            {
                musics[name].ActingVariation.Stop();
                // The entry is removed so that a later PlayMusic with the same name can start it
                // again.
                musics.Remove(name);
            }
        }

        public void StopAllMusic()
        {
            foreach (var music in musics)
            {
                music.Value.ActingVariation.Stop();
            }
            // Cleared after the loop, because removing entries while enumerating the dictionary
            // would throw.
            musics.Clear();
        }

        public void PauseAllBackGround()
        {
            foreach (var music in musics)
            {
                // Pausing keeps the entries, so ResumeAllBackGround and StopMusic can still reach
                // them.
                music.Value.ActingVariation.Pause();
            }
        }

        public void ResumeAllBackGround()
        {
            foreach (var music in musics)
            {
                music.Value.ActingVariation.Unpause();
            }
        }

        //寻找收听者
        private void FindAudioListener()
        {
            if (_audioListener == null)
            {
                // Tick calls this every frame, but the scene is searched only while no listener is
                // cached.
                _audioListener = FindAnyObjectByType<AudioListener>();
            }
        }

        public override void Tick()
        {
            FindAudioListener();
        }

        private float _bgmValue;
        private void SetBgmVolum(float volume)
        {
            foreach (var music in musics)
            {
                music.Value.ActingVariation.AdjustVolume(volume);
            }
        }

        public override void OnQuitGame()
        {
            ListenBroadcastCD = 0;
            StopAllMusic(); //停止所有的音乐
            // Also stops sounds that are not in musics, such as one-shot effects.
            MasterAudio.StopEverything();
        }
    }
}
