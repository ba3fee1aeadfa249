/*
 * Base for bullet logic. BeginFly stores the shooter, sets the collider's included layers to the
 * bullet's default mask combined with the shooter's attack mask, and starts the subclass's
 * FlyingStrategy without awaiting it. Cancel only raises a flag that strategies can read through
 * IsCancle; OnShow resets the flag and OnHide clears the included layers.
 */
using BelmeLix;
using BelmeLix.Data;
using UnityEngine;
using Cysharp.Threading.Tasks;

public abstract class Logic_BulletBase : Logic , IBullet, IBulletDefault {


    [SerializeField]
    protected BulletData _bulletData;
    protected GameObject shooter;
    protected Collider2D _collider2D;
    protected bool cancle = false;


    protected abstract UniTask FlyingStrategy();
    public bool IsCancle => cancle;

    public bool Cancel() {
        // The assignment's value is returned, so this always returns true.
        return cancle = true;
    }

    private void Awake() {
        _collider2D = gameObject.GetComponent<Collider2D>();
    }

    public virtual void BeginFly(GameObject shooter) {
        this.shooter = shooter;
        CreateLayerMask();
        FlyingStrategy().Forget();
    }

    protected override void OnInit() {

    }

    protected override void OnShow() {
        cancle = false;
    }

    protected override void OnHide() {
        if (_collider2D != null) {
            _collider2D.includeLayers = new();
        }
    }

    protected override void OnPause() {

    }

    protected override void OnResume() {

    }
    public virtual void SetBulletDefault(BulletData bulletData) {

        _bulletData = bulletData;

    }

    protected LayerMask CreateLayerMask() {
        // Needs shooter and _bulletData to be set first, by BeginFly and by the serialized field
        // or SetBulletDefault.
        LayerMask attackLayerMask = shooter.GetAttackLayerMask();
        attackLayerMask = _bulletData.DefaultLayerMask | attackLayerMask;

        if (_collider2D != null) {
            _collider2D.includeLayers = attackLayerMask;
        }
        return attackLayerMask;
    }
}
