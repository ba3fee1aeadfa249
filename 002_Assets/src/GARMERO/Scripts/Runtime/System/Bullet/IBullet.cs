/*
 * Splits bullet setup into small interfaces, so a bullet component implements only the setters it
 * needs. These cover defaults from BulletData, direction, a hit callback taking a GameObject,
 * shoot points and added speed. BeginFly takes the shooter's GameObject, and the interfaces here
 * fix no order among these calls.
 */
using UnityEngine;

namespace GARMERO.Bullet
{
    /// <summary>
    /// 开始飞行
    /// </summary>
    public interface IBullet
    {
        /// <summary>
        /// 开啟子弹飛行 bullet statemachine
        /// </summary>
        void BeginFly(GameObject shooter);
    }


    /// <summary>
    /// 设置默认值
    /// </summary>
    public interface IBulletDefault
    {
        void SetBulletDefault(BulletData bulletData);
    }

    /// <summary>
    /// 设置子弹方向
    /// </summary>
    public interface IBulletDirection
    {
        void SetDirection(Vector3 direction);
    }

    public interface IBulletOnHit
    {
        void SetOnHit(System.Action<GameObject> onHit);
    }

    public interface IBulletShootPoint
    {
        /// <summary>
        /// holdPos and aimPos default to null, so a caller may pass only the shoot point.
        /// </summary>
        void SetPoint(Transform shootPos, Transform holdPos = null, Transform aimPos = null);
    }


    public interface IBulletSpeedAdditive
    {
        void AddSpeed(float speed);
    }
}
