using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 2.5D 的设置：x 为左右，y 为高度，z 为纵深(同时决定前后遮挡)
    /// </summary>
    [CreateAssetMenu(fileName = "Game25DSetting", menuName = "GARMEROFrame/Setting/Game25DSetting", order = 1)]
    public class Game25DSetting : Setting<Game25DSetting>
    {
        /// <summary>
        /// 排序：sortingOrder = -(int)(z * SortingOrderScale)，z 越小(越靠前)越后画
        /// </summary>
        public float SortingOrderScale = 100f;

        /// <summary>
        /// 纵深 z 相差不超过这个值就算在同一条线上(能打到、能互动)
        /// </summary>
        public float InDistanceZ = 0.5f;

        /// <summary>
        /// 不算高度 y 的距离(地面 xz 平面上的距离)
        /// </summary>
        public float GetDistance_ExludeY(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x;
            float dz = a.z - b.z;
            return Mathf.Sqrt(dx * dx + dz * dz);
        }

        /// <summary>
        /// 两点纵深 z 是否在 InDistanceZ 之内
        /// </summary>
        public bool IsInDistance_Z(Vector3 a, Vector3 b)
        {
            return Mathf.Abs(a.z - b.z) <= InDistanceZ;
        }
    }
}
