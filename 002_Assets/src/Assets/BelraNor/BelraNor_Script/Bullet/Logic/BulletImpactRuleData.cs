/*
 * Maps a hit target's tag to the effects and sounds played on impact. On enable, OnChange indexes
 * ImpactRules by each rule's aimTagName. GetFxData and GetSoundData look a tag up in that index,
 * and PlayFx_Sound plays both at the hit point.
 */
using GameMain;
using GARMERO.GameProgress;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;


namespace GARMERO
{
    [CreateAssetMenu(fileName = "BulletImpactRuleData", menuName = "GARMEROFrame/Bullet/BulletImpactRule", order = 1)]
    public class BulletImpactRuleData : ScriptDataBase
    {
        public BulletImpactRule[] ImpactRules;

        private Dictionary<string, int> getImpactRules;

        protected override void OnEnable()
        {
            base.OnEnable();
            OnChange();
        }

        protected void OnChange()
        {
            // Rebuilt from scratch on each call, so the index follows the current ImpactRules
            // order; its values are array positions.
            getImpactRules = new Dictionary<string, int>();

            if (ImpactRules != null && ImpactRules.Length > 0)
            {
                for (int i = 0; i< ImpactRules.Length; i++)
                {
                    // Add rejects a repeated aimTagName, so each tag must be unique across the
                    // rules.
                    getImpactRules.Add(ImpactRules[i].aimTagName, i);
                }
            }
        }

        public void PlayFx_Sound(Vector3 hitPoint, Vector3 diretion, string hitTag)
        {
            //Fx
            var fxData = GetFxData(hitTag);
            if (fxData != null && fxData.Length != 0)
            {
                fxData.PlayFxes(hitPoint, diretion);
            }

            //Sound
            var soundData = GetSoundData(hitTag);
            if(soundData != null && soundData.Length != 0)
            {
                soundData.PlaySounds(hitPoint);
            }
        }


        public FxData[] GetFxData(string aimTag)
        {
            if (getImpactRules.TryGetValue(aimTag, out int index))
            {
                return ImpactRules[index].fx;
            }
            // A tag with no rule returns null, which PlayFx_Sound treats as nothing to play.
            return null;
        }

        public SoundData[] GetSoundData(string aimTag)
        {
            if (getImpactRules.TryGetValue(aimTag, out int index))
            {
                return ImpactRules[index].SoundData;
            }
            return null;
        }

    }
}
