/*
 * Defines a Spine clothing asset made of a skeleton data asset, the skin names to apply, and a
 * flag choosing replace over wear. Its WearClothes and RemoveClothes forward to GameObject
 * extensions, which hand the object and the asset to SpineManager. SkinData pairs a skeleton
 * animation with a list of its current skin names.
 */
using GARMERO.GameProgress;
using Sirenix.OdinInspector;
using Spine.Unity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utility
{
    [CreateAssetMenu(fileName = "WearSkinData", menuName = "GARMEROFrame/Tool/Spine/WearSkinData", order = 1)]
    public class WearSkinData : ScriptDataBase
    {
        public SkeletonDataAsset SkeletonDataAsset;
       
        public string[] NeedSkins;
        public bool ReplaceSkin;
     
        private string[] GetSkins()
        {
            if (SkeletonDataAsset == null)
                return null;
            
            // Returns every skin name in the skeleton data, or null when no asset is set.
            return SkeletonDataAsset.GetSkeletonData(SkeletonDataAsset).Skins.Select(p => p.Name).ToArray();
        }

        public void WearClothes(GameObject equiper)
        {
            equiper.WearClothes(this);
        }
        public void RemoveClothes(GameObject equiper)
        {
            equiper.RemoveClothes(this);
        }
    }

    public static class WearSkinDataExtension
    {
        /// <summary>
        /// 更換物件衣服
        /// </summary>
        ///<param name="skinData">衣物資料</param>
        public static bool WearClothes(this GameObject gameObject, WearSkinData skinData)
        {
            if (skinData == null)
                return false;

            // A null asset returns false before SpineManager is reached; otherwise ReplaceSkin
            // picks which manager call runs, and that call's result is returned.
            if (skinData.ReplaceSkin)
               return  SpineManager.Instance.ReplaceSkin(gameObject, skinData);

            return SpineManager.Instance.WearClothes(gameObject, skinData);

        }

        /// <summary>
        /// 移除換物件衣服
        /// </summary>
        ///<param name="skinData">衣物資料</param>
        public static void RemoveClothes(this GameObject gameObject, WearSkinData skinData)
        {
           // Removal goes through one manager call whatever ReplaceSkin holds.
           SpineManager.Instance.RemoveClothes(gameObject,skinData);
        }
        
    }
    internal class SkinData
    {
        public ISkeletonAnimation SkeletonAnimation;
        public List<string> nowSkin;

        public SkinData(ISkeletonAnimation skeletonAnimation)
        {
            SkeletonAnimation = skeletonAnimation;
            // Starts empty, not null, so callers can add skin names right away.
            nowSkin = new List<string>();
        }
    }
} 
