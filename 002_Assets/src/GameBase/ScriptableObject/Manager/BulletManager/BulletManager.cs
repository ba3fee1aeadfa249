/*
 * Runs bullets per scene. It hands out the Bullet cancellation token, creates bullets from
 * BulletData, and returns them to LogicManager's pool. On scene entry it resets the Bullet group
 * and both counters, and on scene or game exit it cancels that group.
 */
using System.Threading;
using UnityEngine;

[CreateAssetMenu(fileName = "BulletManager", menuName = "GARMEROFrame/Manager/BulletManager", order = 1)]
public class BulletManager : ManagerBase<BulletManager>
{
    /// <summary>
    /// Reset to 0 on each scene entry together with BulletCount.
    /// </summary>
    int bulletIdPools = 0;

    /// <summary>
    /// 子弹数目，动态变化
    /// </summary>
    public int BulletCount;

    /// <summary>
    /// Tokens from here belong to the Bullet group, which is cancelled in OnQuitScene and
    /// OnQuitGame.
    /// </summary>
    public CancellationToken GetTocken()
    {
        return GlobalCancel.GetTocken(GlobalCancel.TockenType.Bullet);
    }
    public override void OnQuitScene()
    {
        base.OnQuitScene();
        GlobalCancel.CancelTocken(GlobalCancel.TockenType.Bullet);
        GlobalCancel.Cancel(GlobalCancel.TockenType.Bullet);
    }
    
    public override void OnEnterScene()
    {
        base.OnEnterScene();
        GlobalCancel.ResetTocken(GlobalCancel.TockenType.Bullet);
        GlobalCancel.ResetCancle(GlobalCancel.TockenType.Bullet);
        bulletIdPools = 0;
        BulletCount = 0;
    }

    /// <summary>
    /// 我们的所有子弹都不用了，最后一个bullet来
    /// 销毁的时候调用的逻辑！注意这里的
    /// 子弹是Logic的
    /// </summary>
    public void BulletToPool(GameObject bullet)
    {
        LogicManager.Instance.BackToLogicPool(bullet);
    }

    /// <summary>
    /// 获得子弹
    /// </summary>
    public GameObject CreateBullet(BulletData bulletData, Vector3 position)
    {
        return bulletData.CreateLogicGo(position);
    }

    public override void Tick()
    {

    }

    /// <summary>
    /// Makes the same two cancellation calls as OnQuitScene but does not call the base method.
    /// </summary>
    public override void OnQuitGame()
    {
        GlobalCancel.CancelTocken(GlobalCancel.TockenType.Bullet);
        GlobalCancel.Cancel(GlobalCancel.TockenType.Bullet);
    }
}
