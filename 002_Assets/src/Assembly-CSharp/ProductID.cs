/*
 * Holds fixed integer identifiers for products, grouped by nested class into flower and ray kinds.
 * The ray group is named after ground, water, shadow, armor, bullet and hand-item queries.
 */
using UnityEngine;


public class ProductID
{
    public class Flower
    {
        /// <summary>
        /// As const fields, these values are copied into calling code at compile time, so code in
        /// other assemblies keeps an old value until it is rebuilt.
        /// </summary>
        public const int SunFlower = -1852328601;
    }

    public class Ray
    {
        /// <summary>
        /// 自定义
        /// </summary>
        public const int Custom = -247269850;
        public const int BulletRay = -1823167905;
        /// <summary>
        /// 寻找护甲
        /// </summary>
        public const int FindArmor = 1029515912;
        public const int FindGround = -2131067428;
        public const int FindGroundAndWaterGround = -2132081332;
        public const int FindGroundSound = -2138918698;

        public const int FindShadow = 653396273;
        public const int FindWalkGround = 2138756845;
        public const int FindWaterGround = -23555198;
        /// <summary> 
        /// 射线偏移到地形所获取的点
        /// </summary>
        public const int GroudLayer2DJudgeGround = 744437955;
        public const int JudgeGroundAndWater = -1824636138;
        /// <summary>
        /// 射线射到人类附近获取的击中点
        /// </summary>
        public const int PlayerFindGround = 1509168138;
        /// <summary>
        /// 射线获取用于显示2D地板 2D碰撞体的点
        /// </summary>
        public const int Show2DGround = 1017574837;
        /// <summary>
        /// 射线寻找手上武器的点
        /// </summary>
        public const int HandItem = -1108353254;
    }
}
