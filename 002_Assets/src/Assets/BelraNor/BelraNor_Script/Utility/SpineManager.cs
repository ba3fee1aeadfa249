/*
 * Keeps, per GameObject, the list of Spine skin names it wears and, after each change, merges all
 * listed skins into one new skin set on the skeleton. The state is created lazily from the first
 * ISkeletonAnimation in the object's children and dropped on scene exit.
 */
using System.Collections.Generic;
using System.Linq;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Spine换装:记录每个物体当前穿戴的皮肤,合成后设置给骨骼
    /// </summary>
    [CreateAssetMenu(fileName = "SpineManager", menuName = "GARMEROFrame/Manager/SpineManager", order = 1)]
    public class SpineManager : ManagerBase<SpineManager>
    {
        private readonly Dictionary<GameObject, SkinData> _skinDatas = new Dictionary<GameObject, SkinData>();

        /// <summary>
        /// 在当前皮肤上追加衣物
        /// </summary>
        public bool WearClothes(GameObject equiper, WearSkinData skinData)
        {
            var data = GetSkinData(equiper);
            if (data == null) return false;
            // Example: worn [hat, coat] plus needed [coat, boots] gives [hat, coat, boots]; the
            // lazy filter sees the growing list, so a repeated needed name is added once.
            foreach (var skin in skinData.NeedSkins.Where(p => !data.nowSkin.Contains(p)))
            {
                data.nowSkin.Add(skin);
            }
            return ApplySkin(data);
        }

        /// <summary>
        /// 用衣物替换当前全部皮肤
        /// </summary>
        public bool ReplaceSkin(GameObject equiper, WearSkinData skinData)
        {
            var data = GetSkinData(equiper);
            if (data == null) return false;
            // Unlike WearClothes, names are copied as given, repeats included.
            data.nowSkin.Clear();
            data.nowSkin.AddRange(skinData.NeedSkins);
            return ApplySkin(data);
        }

        public void RemoveClothes(GameObject equiper, WearSkinData skinData)
        {
            var data = GetSkinData(equiper);
            if (data == null) return;
            data.nowSkin.RemoveAll(p => skinData.NeedSkins.Contains(p));
            ApplySkin(data);
        }

        public override void OnQuitScene()
        {
            base.OnQuitScene();
            _skinDatas.Clear();
        }

        private SkinData GetSkinData(GameObject equiper)
        {
            if (_skinDatas.TryGetValue(equiper, out var data)) return data;
            var skeletonAnimation = equiper.GetComponentInChildren<ISkeletonAnimation>();
            if (skeletonAnimation == null)
            {
                Debug_M.LogWorning(equiper.name + ":没有Spine骨骼,无法换装");
                // Nothing is cached here, so later calls search the children again.
                return null;
            }
            data = new SkinData(skeletonAnimation);
            _skinDatas[equiper] = data;
            return data;
        }

        private static bool ApplySkin(SkinData data)
        {
            var skeleton = data.SkeletonAnimation.Skeleton;
            // Rebuilt from nothing on each call, so names taken off the list vanish from the
            // skeleton.
            var combined = new Skin("combined");
            foreach (var name in data.nowSkin)
            {
                var skin = skeleton.Data.FindSkin(name);
                if (skin == null)
                {
                    Debug_M.LogWorning("找不到皮肤:" + name);
                    data.nowSkin.Remove(name);
                    // The skeleton keeps its previous skin; the unknown name is dropped so a later
                    // call can succeed, and returning at once avoids advancing the loop over the
                    // modified list.
                    return false;
                }
                combined.AddSkin(skin);
            }
            skeleton.SetSkin(combined);
            return true;
        }
    }
}
