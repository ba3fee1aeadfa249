/*
 * Holds one entity's shadow settings (prefab, ray, water trigger, size and water effects) and
 * hands shadow objects out of and back into the object pool. SpawnShadow takes an instance of
 * shadowPrefab from the pool, renames it only in debug mode, and sizes it from Width and Hight.
 * BackToPool returns such an instance.
 */
using GARMERO.GameProgress;
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 如果不想角色有影子的就不要加RealStatus组件
    /// </summary>
    [CreateAssetMenu(fileName = "ShadowData", menuName = "GARMEROFrame/EntityData/ShadowData/normalShadow", order = 1)]
    public class ShadowData : ScriptDataBase
    {
        public GameObject shadowPrefab;
        /// <summary>
        /// 射线
        /// </summary>
        public RayData RayData;

        public TriggerData waterTriggerData;

        public Vector3 FlipCenter;
        public float ShadowScale;
        public float Width;
        public float Hight;
        public FxData FallWaterFx;
        public FxData SwimInWaterFx;
        public GameObject StayInWaterPrefab;
        public float inWaterFxWidthScale;
        public Vector3 inWaterFxOffsetPos;


        public string ShotPointName = "Render";

        public float SwimInWaterFxCd = 0.4f;
        /// <summary>
        /// 生成Shadow
        /// </summary>
        /// <param name="key">生成的影子的名称(仅当开Debug_M.IsDebug</param>
        /// <param name="holder">生成在哪个位置</param>
        /// <returns></returns>
        public GameObject SpawnShadow(string key = "", GameObject holder = null)
        {
            var res = GameEntry.ObjectPoolManager.SpawnObject(shadowPrefab);

            if (Debug_M.IsDebug)
            {
                res.name = "Shadow:" + key;
            }

            // The z scale is 0, which flattens the shadow. The scale is set on every spawn, so a
            // reused pooled object never keeps an earlier size.
            res.transform.localScale = new Vector3(Width, Hight, 0);

            return res;
        }
        public void BackToPool(GameObject shadow)
        {
            // Shadows from SpawnShadow are meant to come back here rather than be destroyed.
            GameEntry.ObjectPoolManager.BackToPool(shadow);
        }
    }
}
