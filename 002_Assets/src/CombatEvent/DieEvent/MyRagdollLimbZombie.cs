/*
 * Base for ragdoll limbs that follow a Spine bone while attached and can break away into 2D
 * physics. Awake caches the Rigidbody2D, hinge and SkeletonUtilityBone and collects the ILimb
 * components of the children. Disconnect, FollowDisconnect and FreeDisConnecet each advance
 * SelfLimbState, and their >= guards depend on LimbState's declared order. Disconnect pushes
 * FollowDisconnect down to the cached children. Hide runs ResetLimb, which restores parent, bone
 * mode, joint and state, then deactivates the object and zeroes its body.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Spine.Unity;
using UnityEngine;
using VContainer;
using static UnityEngine.EventSystems.EventTrigger;

/// <summary>
/// 普通顶层
/// </summary>
public abstract class LimbBase : UnitBase,ILimb,GameMain.IGetForceAble,InterfaceRender.ISetColorAble
{
    /// <summary>
    /// Captured in Awake and restored by ResetLimb after a detach sets the parent to null.
    /// </summary>
    public Transform Parent;

    protected GameObject Zombie;
    protected Rigidbody2D Rigidbody;
    protected Spine.Unity.SkeletonUtilityBone SkeletonUtilityBone;
    protected HingeJoint2D HingeJoint;
    string _realName;
    bool _isimportant;
    ILimb[] _childlimbs;

    int _disconnectCount;


    public ILimb.LimbState SelfLimbState { get; set; }
    public Collider2D SelfCollider { get; set; }



    protected virtual void Awake()
    {
        Parent = transform.parent;
        SelfCollider = this.gameObject.GetComponent_C<Collider2D>();
        Rigidbody = this.gameObject.GetComponent_C<Rigidbody2D>();
        HingeJoint = this.gameObject.GetComponent_C<HingeJoint2D>();
        SkeletonUtilityBone = this.gameObject.GetComponent_C<Spine.Unity.SkeletonUtilityBone>();


        List<ILimb> list = new List<ILimb>();
        // Children are gathered once, so limbs added later are not reached by Disconnect.
        foreach (var i in MyTools.GetAllChild(gameObject.transform))
        {
            if (i.gameObject.TryGetInterface<ILimb>(out var value))
            {
                list.Add(value);
            }
        }
        _childlimbs = list.ToArray();

    }

    public override void Show()
    {
        gameObject.SetActive(true);
        _disconnectCount = 0;
        //关闭
        if (HingeJoint != null)
        {
            HingeJoint.enabled = false;
        }
    }

    public override void Hide()
    {
        ResetLimb();
        gameObject.SetActive(false);
        ResetRigidbody2D(Rigidbody);
    }

    public virtual void BindZombie(GameObject zombie)
    {
        Zombie = zombie;

    }

    private void ResetRigidbody2D(Rigidbody2D rb)
    {
        rb.position = Vector2.zero;
        rb.rotation = 0f;
        rb.linearVelocity = Vector2.zero;
        rb.angularVelocity = 0f;
        rb.Sleep();
        // Turning simulation off and on again re-registers the body with 2D physics at the zeroed
        // pose.
        rb.simulated = false;
        rb.simulated = true;

    }

    public virtual void Disconnect(DamageInfo damageInfo)
    {
        // Calls after the limb is already detached do nothing, so children are told to follow only
        // once.
        if (SelfLimbState >= ILimb.LimbState.Disconnect)
        {
            return;
        }
        SelfLimbState = ILimb.LimbState.Disconnect;
        _disconnectCount++;
        Debug_M.Log($"_disconnectCount Disconnect:{_disconnectCount}");

        if (HingeJoint != null)
        {
            HingeJoint.useLimits = false;
            HingeJoint.autoConfigureConnectedAnchor = false;
            HingeJoint.enabled = false;
        }
        transform.parent = null;
        // Override makes this transform drive the Spine bone instead of copying it.
        SkeletonUtilityBone.mode = Spine.Unity.SkeletonUtilityBone.Mode.Override;

        for (int i = 0; i < _childlimbs.Length; i++)
        {

            _childlimbs[i].FollowDisconnect(damageInfo);
        }
        
        gameObject.TryGetInterfaceRunAction<I2DColliderIn3DSpace>(ShowGround);
        // Made dynamic last, after unparenting and joint changes, so physics starts from the
        // detached setup.
        Rigidbody.isKinematic = false;

    }

    public virtual void FollowDisconnect(DamageInfo damageInfo)
    {
        if (SelfLimbState >= ILimb.LimbState.FollowButDisconnect)
        {
            return;
        }
        SelfLimbState = ILimb.LimbState.FollowButDisconnect;
        _disconnectCount++;
        SkeletonUtilityBone.mode = Spine.Unity.SkeletonUtilityBone.Mode.Override;
        gameObject.TryGetInterfaceRunAction<I2DColliderIn3DSpace>(ShowGround);
        if (HingeJoint != null)
        {
            HingeJoint.enabled = false;
            HingeJoint.useLimits = false;
            HingeJoint.autoConfigureConnectedAnchor = false;
        }

        // Following limbs stay kinematic and keep their parent, moving with the detached ancestor.
        Rigidbody.isKinematic = true;
    }

    public virtual void FreeDisConnecet(DamageInfo damageInfo)
    {
        if (SelfLimbState >= ILimb.LimbState.FollowButDisconnect)
        {
            return;
        }

        SelfLimbState = ILimb.LimbState.FollowButDisconnect;
        _disconnectCount++;
        SkeletonUtilityBone.mode = Spine.Unity.SkeletonUtilityBone.Mode.Override;
        gameObject.TryGetInterfaceRunAction<I2DColliderIn3DSpace>(ShowGround);

        transform.parent = null;

        if (HingeJoint != null)
        {
            // Unlike FollowDisconnect, the hinge is re-enabled with an auto anchor and the body
            // turns dynamic, so the limb swings freely.
            HingeJoint.enabled = true;
            HingeJoint.useLimits = false;
            HingeJoint.autoConfigureConnectedAnchor = true;
        }
        Rigidbody.isKinematic = false;
    }


    public virtual void ResetLimb()
    {
        if (HingeJoint != null)
        {
            HingeJoint.enabled = false;
            HingeJoint.useLimits = false;
            HingeJoint.autoConfigureConnectedAnchor = true;
        }
        Rigidbody.isKinematic = true;
        transform.parent = Parent;
        SkeletonUtilityBone.mode = Spine.Unity.SkeletonUtilityBone.Mode.Follow;
        SkeletonUtilityBone.Reset();
        SelfLimbState = ILimb.LimbState.Connect;


    }

    private void ShowGround(I2DColliderIn3DSpace in3DSpace)
    {
        in3DSpace.Show2DGround();

    }


    public void GetForce(DamageInfo damageInfo)
    {
        // Example: direction (3,4) with strenth 10 gives force (6,8). A zero direction normalizes
        // to zero, so no force is applied.
        Rigidbody.AddForce(damageInfo.direction.normalized * damageInfo.strenth);
    }

    public Color Color
    {
        get
        {
            // Reads and writes the colour of the whole skeleton this bone belongs to, not only
            // this limb.
            return SkeletonUtilityBone.bone.Skeleton.GetColor();
        }
        set
        {
            SkeletonUtilityBone.bone.Skeleton.SetColor(value);
        }
    }
}
