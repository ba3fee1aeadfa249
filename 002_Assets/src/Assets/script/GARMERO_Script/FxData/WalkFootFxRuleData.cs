/*
 * WalkFootFxRuleData是用走路时候脚步的位置的碰撞触发的音效和特效。
 */

using DarkTonic.MasterAudio;
using GARMERO.GameProgress;
using GARMERO.Sound;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace GARMERO.GameProgress
{
    [CreateAssetMenu(fileName = "WalkFootFxRuleData", menuName = "GARMEROFrame/FxData/WalkFootFxRuleData", order = 1)]
    public class WalkFootFxRuleData : ScriptDataBase
    {
        public RayData RayData;
        public bool Is3D;
        public WalkFootFxRule[] FxRules;
        Dictionary<string,int> getFootFxRules;
        /// <summary>
        /// Builds the tag-to-index lookup when the asset is enabled. Dictionary.Add throws on a
        /// repeated AimTagName, so every rule needs a distinct tag, and a repeat stops the rules
        /// after it from being added.
        /// </summary>
        private void OnEnable()
        {
            getFootFxRules = new Dictionary<string, int>();
            if(FxRules != null && FxRules.Length != 0)
            {
                for (int i = 0; i < FxRules.Length; i++)
                {
                    getFootFxRules.Add(FxRules[i].AimTagName, i);
                }
            }
        }
        /// <summary>
        /// 播放脚步音效
        /// </summary>
        /// <param name="footPos">脚步位置</param>
        /// <param name="volume">音量大小</param>
        public void Play(Vector3 footPos, float volume,GameObject speaker = null)
        {
            RayHitData rayHitData_Foot;
            // Is3D chooses a 3D or 2D ray cast from footPos, and only the nearest hit is kept.
            if (Is3D)
            {
                this.RayData.Shoot3DGetNear(footPos,out rayHitData_Foot);
            }
            else
            {
                this.RayData.Shoot2DGetNear(footPos, out rayHitData_Foot);
            }


            // On a hit, the tag of the hit object selects the rule. A tag with no rule gives null
            // arrays, and PlayFxes ignores a null array.
            if(rayHitData_Foot.IsHit)
            {
                GetSoundData(rayHitData_Foot.HitObj.gameObject.tag).PlaySounds(rayHitData_Foot.HitPoint, volume, speaker);
                GetFxData(rayHitData_Foot.HitObj.gameObject.tag).PlayFxes(rayHitData_Foot.HitPoint);
            }
        }
        /// <summary>
        /// Returns FootFx of the rule whose AimTagName exactly equals aimTag, or null for any other
        /// tag. For example, "Water" matches only a rule named "Water", not "water".
        /// </summary>
        public FxData[] GetFxData(string aimTag)
        {
            if(getFootFxRules.TryGetValue(aimTag, out int value))
            {
                return FxRules[value].FootFx;
            }

            return null;
        }
        /// <summary>
        /// Same lookup as GetFxData, but returns that rule's SoundData.
        /// </summary>
        public SoundData[] GetSoundData(string aimTag)
        {
            if (getFootFxRules.TryGetValue(aimTag, out int value))
            {
                return FxRules[value].SoundData;
            }

            return null;
        }
    }
}
