/*
 * Plays every effect in an FxData array at one position, with a shared direction, parent and end
 * callback.
 */
using System;
using UnityEngine;

namespace GARMERO.GameProgress
{
    public static class FxDataExtension
    {
        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="spawnPos">生成的位置</param>
        /// <param name="direction">生成的方向</param>
        /// <param name="parent">如果想跟随父物体则加入</param>
        /// <param name="onEndFx">当特效销毁时调用</param>
        public static void PlayFxes(this FxData[] fxDatas,Vector3 spawnPos, Vector3 direction = default, Transform parent = null, Action onEndFx = null)
        {
            // A null or empty array does nothing, so a lookup that found no effects can be passed
            // straight in.
            if (fxDatas == null || fxDatas.Length == 0)
            {
                return;
            }
            for (int i = 0; i < fxDatas.Length; i++)
            {
                //不知道为什么有的是空
                if (fxDatas[i] != null)
                {
                    // Null entries are skipped. The same onEndFx is handed to each effect played.
                    fxDatas[i].PlayFx(spawnPos, direction, parent, onEndFx);
                }
            }

        }


    }
}
