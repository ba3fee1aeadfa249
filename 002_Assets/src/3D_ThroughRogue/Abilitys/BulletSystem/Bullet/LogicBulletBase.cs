/*
 * Abstract base for pooled bullets: a derived bullet is set up through SetBulletDefault and its
 * setters, then BeginFly records the shooter, copies the shooter's attack layers and camp onto the
 * bullet, and launches the derived FlyingStrategy without awaiting it. OnShow and OnHide bracket
 * one pooled lifetime: OnShow clears the cancel flag, and OnHide clears the collider's included
 * layers and decrements the live bullet count that BeginFly incremented.
 */
using Bullet = GARMERO.Bullet;
using GARMERO;
using UnityEngine;
using UnityEngine.Serialization;
using Cysharp.Threading.Tasks;

public abstract class LogicBulletBase : Logic, Bullet.IBullet, Bullet.IBulletDefault
{
    public LayerMask AttackLayer;
    [SerializeField] protected BulletData _bulletData;
    protected GameObject _shooter; //子弹发射者
    protected Collider2D _collider2D;
    protected bool cancle;

    protected abstract UniTask FlyingStrategy();

    private void Awake()
    {
        _collider2D = this.gameObject.GetComponent<Collider2D>();
    }

    #region GameThing

    public virtual void BeginFly(GameObject shooter)
    {
        this._shooter = shooter;
        // Must run after _shooter is assigned on the line above, since both the layer mask and the
        // camp are read from the shooter.
        CreateLayerMask();
        FlyingStrategy().Forget();
        ManagerBase<BulletManager>.Instance.BulletCount++;
        
    }

    protected override void OnInit()
    {
    }


    protected override void OnShow()
    {
        cancle = false;
    }

    protected override void OnHide()
    {
        if(_collider2D!=null)
        _collider2D.includeLayers = default;
        ManagerBase<BulletManager>.Instance.BulletCount--;
    }

    protected override void OnPause()
    {
    }

    protected override void OnResume()
    {
    }

    #endregion

    #region Bullet接口

    public virtual void SetBulletDefault(BulletData bulletData)
    {
        _bulletData = bulletData;
    }

    #endregion

    #region 设置用的方法

    protected void CreateLayerMask()
    {
        AttackLayer = _shooter.ToolCombat().GetAttackLayerMask();
        //shooter之后创建子弹的 阵营不要变化
        gameObject.ToolCombat().SetCampType(_shooter);
    }

    #endregion
}
