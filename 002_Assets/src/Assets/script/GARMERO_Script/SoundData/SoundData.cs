/*
 * Describes one sound asset and forwards it to the SoundManager singleton. GetSound first rolls
 * against SpawnProblity, then returns either SoundName or a weighted pick from SoundNames, using
 * weights built in OnEnable. A failed roll yields null. PlaySound and PlayMusic pass that result
 * on, and SoundExtension applies them to arrays of sound assets.
 */
using DarkTonic.MasterAudio;
using GARMERO.GameProgress;
using GARMERO.Sound;
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace GARMERO.GameProgress
{
    public abstract class SoundData : ScriptDataBase,ISound
    {
        [SerializeField] [SoundGroup]
        public string SoundName;
        public SoundSourceType SoundType;
        public bool IsLoop;
        /// <summary>
        /// Keeps values saved under the field's former name IsRandomSpawn.
        /// </summary>
        [FormerlySerializedAs("IsRandomSpawn")]
        [SerializeField]
        public bool IsRandomSound;
        [SerializeField] RandomSound[] SoundNames;
        [RangeAttribute(0f,1f)]
        public float SpawnProblity =1f;

        /// <summary>
        /// One weight per SoundNames entry, built only when random mode is on and the list is
        /// non-empty.
        /// </summary>
        [HideInInspector] float[] weights;

        public bool Sound3D = true;
        protected override void OnEnable()
        {
            base.OnEnable();
            if (IsRandomSound && SoundNames.Length != 0)
            {
                weights = new float[SoundNames.Length];
                for (int i = 0; i < SoundNames.Length; i++)
                {
                    weights[i] = SoundNames[i].weight;
                }
            }
        }
        string GetSound()
        {
            if(UnityEngine.Random.Range(0f,1f)<SpawnProblity)
            {
                // Unlike FxData, there is no length check here, so random mode relies on OnEnable
                // having built weights for a non-empty list.
                if (IsRandomSound)
                {
                    return SoundNames[((int)(DateTime.Now.Ticks % 100000)).GetRandomFromWeights(weights)].sound;
                }
                else
                {
                    return SoundName;
                }
            }
            return null;

            
        }
        public void PlayMusic()
        {
            ManagerBase<SoundManager>.Instance.PlayMusic(GetSound());
        }

        public void PlaySound(Vector3? pos = null, float volume = 1f, GameObject speaker = null,SoundSourceType? soundSourceType= null)
        {
            // A null soundSourceType falls back to this asset's SoundType. The sound name may be
            // null when the roll fails.
            ManagerBase<SoundManager>.Instance.PlaySound(GetSound(), pos, volume, speaker,soundSourceType == null? SoundType:soundSourceType.Value);
        }
    }

    public static class SoundExtension
    {
        public static void PlaySounds(this SoundData[] soundDatas, Vector3 pos, float volume = 1f, GameObject Speaker = null, SoundSourceType? soundSourceType = null)
        {
            if (soundDatas == null || soundDatas.Length == 0)
            {
                return;
            }

            for (int i = 0; i < soundDatas.Length; i++)
            {
                // The per-element fallback to SoundType matches what PlaySound does on its own.
                // Each element rolls its own probability.
                soundDatas[i].PlaySound(pos, volume, Speaker, soundSourceType==null?soundDatas[i].SoundType: soundSourceType.Value);
            }
        }

        /// <summary>
        /// Uses none of its parameters. Each element plays as music through PlayMusic with its own
        /// roll.
        /// </summary>
        public static void PlayMusics(this SoundData[] soundDatas, Vector3 pos, float volume = 1f, GameObject Speaker = null, SoundSourceType? soundSourceType = null)
        {
            if (soundDatas == null || soundDatas.Length == 0)
            {
                return;
            }

            for (int i = 0; i < soundDatas.Length; i++)
            {
                soundDatas[i].PlayMusic();
            }
        }
    }
}
