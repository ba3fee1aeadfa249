/*
 * Builds a trigger from a TriggerData and forwards its physics hits as callbacks. SetData, or
 * Awake when a TriggerData is serialized, rebuilds the collider and kinematic body to match the
 * data. TriggerReset then applies shape, center, layers and aim mask, and resets rotation and
 * scale. Enter and exit messages, whether 3D or 2D, pass through IsAim, which drops them while
 * InPool is set or when the other object's layer is outside the aim mask, and then reach the
 * subscribers of two delegate chains. Size, radius, center, aim mask and facing can be changed
 * later; TriggerReset restores the data's values.
 */
using System;
using UnityEngine;

/// <summary>
/// TriggerData 生成的触发器：身上一个 isTrigger 的碰撞体(2D 或 3D)和一个运动学刚体
/// (Trigger 消息要求至少一方带刚体)。把物理的进入/离开消息转成回调，只报 AimLayerMask 里的层的物体。
/// 预制体上自带的(如宝物)在序列化字段里填 TriggerData，Awake 时照它搭好。
/// 物体的局部 +x 是它的朝向。
/// </summary>
[DisallowMultipleComponent]
public class TriggerObj : MonoBehaviour, ITriggerObj
{
    /// <summary>
    /// Awake uses this only when it is non-null; SetData overwrites it.
    /// </summary>
    [SerializeField] private TriggerData _data;
    private Collider _collider3D;
    private Collider2D _collider2D;
    /// <summary>
    /// Starts as the data's AimLayerMask and can be overridden with SetAimLayerMask until the next
    /// TriggerReset.
    /// </summary>
    private LayerMask _aimLayerMask;
    private Action<GameObject> _onEnter;
    private Action<GameObject> _onExit;

    /// <summary>
    /// 生成它的 TriggerData(回池时回到这里)
    /// </summary>
    public TriggerData Data => _data;

    /// <summary>
    /// 是否正躺在对象池里
    /// </summary>
    public bool InPool { get; set; }

    private void Awake()
    {
        // Without serialized data the object has no colliders until SetData is called.
        if (_data != null) SetData(_data);
    }

    public void SetData(ScriptableObject data)
    {
        var triggerData = data as TriggerData;
        // A null argument and any other ScriptableObject type both fail the cast and throw.
        if (triggerData == null)
        {
            throw new ArgumentException($"TriggerObj 需要 TriggerData,收到的是 {(data == null ? "null" : data.GetType().Name)}");
        }

        _data = triggerData;
        // The colliders must exist before TriggerReset, because it writes their size and center.
        BuildComponents();
        TriggerReset();
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public void SubTriggerCallBack(Action<GameObject> onHit)
    {
        // Delegates combine, so subscribing the same handler twice makes it run twice per hit.
        _onEnter += onHit;
    }

    public void UnSubTriggerCallBack(Action<GameObject> onHit)
    {
        _onEnter -= onHit;
    }

    public void SubExitTriggerCallBack(Action<GameObject> onHit)
    {
        _onExit += onHit;
    }

    public void UnSubExitTriggerCallBack(Action<GameObject> onHit)
    {
        _onExit -= onHit;
    }

    /// <summary>
    /// 清掉所有进入/离开的回调(回池时用)
    /// </summary>
    public void ClearCallBacks()
    {
        _onEnter = null;
        _onExit = null;
    }

    public void SetColliderRadius(float radius)
    {
        // At most one of the two colliders exists after BuildComponents, and a null collider
        // matches no case.
        switch (_collider3D)
        {
            case SphereCollider sphere:
                sphere.radius = radius;
                break;
            case BoxCollider box:
                // A box takes a radius as a cube of side 2r; for example, radius 0.5 gives size
                // (1,1,1).
                box.size = Vector3.one * (radius * 2);
                break;
        }

        switch (_collider2D)
        {
            case CircleCollider2D circle:
                circle.radius = radius;
                break;
            case BoxCollider2D box2D:
                box2D.size = Vector2.one * (radius * 2);
                break;
        }
    }

    public void SetCollderSize(Vector3 size)
    {
        switch (_collider3D)
        {
            case BoxCollider box:
                box.size = size;
                break;
            case SphereCollider sphere:
                // A sphere takes half the largest axis; for example, size (2,4,1) gives radius 2.
                sphere.radius = Mathf.Max(size.x, Mathf.Max(size.y, size.z)) * 0.5f;
                break;
        }

        switch (_collider2D)
        {
            case BoxCollider2D box2D:
                box2D.size = new Vector2(size.x, size.y);
                break;
            case CircleCollider2D circle:
                circle.radius = Mathf.Max(size.x, size.y) * 0.5f;
                break;
        }
    }

    public void SetColliderCenter(Vector3 center)
    {
        switch (_collider3D)
        {
            case BoxCollider box:
                box.center = center;
                break;
            case SphereCollider sphere:
                sphere.center = center;
                break;
        }

        if (_collider2D != null)
        {
            // Every Collider2D has an offset, so no shape switch is needed, and z is dropped.
            _collider2D.offset = new Vector2(center.x, center.y);
        }
    }

    /// <summary>
    /// 恢复成 TriggerData 配置的样子：形状、偏移、层、要找的层，朝向和缩放归一
    /// </summary>
    public void TriggerReset()
    {
        // There is nothing to restore before any data has been set.
        if (_data == null)
        {
            return;
        }

        gameObject.layer = _data.Layer;
        transform.rotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        _aimLayerMask = _data.AimLayerMask;

        // Box reads Size; any other shape reads Radius.
        if (_data.Shape == TriggerData.TriggerShape.Box)
        {
            SetCollderSize(_data.Size);
        }
        else
        {
            SetColliderRadius(_data.Radius);
        }

        SetColliderCenter(_data.Center);
    }

    public void SetAimLayerMask(LayerMask aimTrigger)
    {
        _aimLayerMask = aimTrigger;
    }

    public LayerMask GetAimLayerMask()
    {
        return _aimLayerMask;
    }

    /// <summary>
    /// 让触发器的局部 +x 指向 direction，尽量保持头朝上(朝左时是绕 y 翻过去，不是倒过来)
    /// </summary>
    public void SetDirection(Vector3 direction)
    {
        if (_collider2D != null)
        {
            // In 2D the facing lies in the xy plane, so depth is dropped before the length check.
            direction.z = 0;
        }

        // A zero or near-zero direction leaves the rotation unchanged.
        if (direction.sqrMagnitude < 1e-8f)
        {
            return;
        }

        direction.Normalize();
        // Crossing with world up gives the local +z. For example, direction (-1,0,0) gives forward
        // (0,0,-1) and up (0,1,0): a 180° turn about y, so +x points left and y stays up.
        var forward = Vector3.Cross(direction, Vector3.up);
        if (forward.sqrMagnitude < 1e-8f)
        {
            //竖直方向，没有“上”可保持
            transform.rotation = Quaternion.FromToRotation(Vector3.right, direction);
            return;
        }

        forward.Normalize();
        // Up is rebuilt as forward × direction, so it stays perpendicular to the direction and
        // tilts only as far as the direction does.
        transform.rotation = Quaternion.LookRotation(forward, Vector3.Cross(forward, direction));
    }

    private void BuildComponents()
    {
        bool want2D = _data.Is2D;
        bool wantBox = _data.Shape == TriggerData.TriggerShape.Box;

        //形状或维度变了就换掉旧的碰撞体
        if (_collider3D != null && (want2D || (_collider3D is BoxCollider) != wantBox))
        {
            // DestroyImmediate removes the old collider now rather than at frame end, before its
            // replacement is added.
            DestroyImmediate(_collider3D);
            _collider3D = null;
        }

        if (_collider2D != null && (!want2D || (_collider2D is BoxCollider2D) != wantBox))
        {
            DestroyImmediate(_collider2D);
            _collider2D = null;
        }

        if (want2D)
        {
            if (_collider2D == null)
            {
                _collider2D = wantBox ? gameObject.AddComponent<BoxCollider2D>() : gameObject.AddComponent<CircleCollider2D>();
            }

            _collider2D.isTrigger = true;
            // A body already on the object is reused and only reconfigured.
            var body = GetComponent<Rigidbody2D>();
            if (body == null)
            {
                body = gameObject.AddComponent<Rigidbody2D>();
            }

            // The body is kinematic with no gravity, so it moves only through its transform while
            // still supplying the rigidbody that trigger messages need.
            body.isKinematic = true;
            body.gravityScale = 0;
        }
        else
        {
            if (_collider3D == null)
            {
                _collider3D = wantBox ? gameObject.AddComponent<BoxCollider>() : gameObject.AddComponent<SphereCollider>();
            }

            _collider3D.isTrigger = true;
            var body = GetComponent<Rigidbody>();
            if (body == null)
            {
                body = gameObject.AddComponent<Rigidbody>();
            }

            body.isKinematic = true;
            body.useGravity = false;
        }
    }

    private bool IsAim(GameObject other)
    {
        // The layer test is a bit test; for example, an object on layer 9 passes only if bit 9
        // (value 512) is set in the mask.
        return !InPool && other != null && (_aimLayerMask.value & (1 << other.layer)) != 0;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (IsAim(other.gameObject))
        {
            // With no subscribers the hit is dropped silently.
            _onEnter?.Invoke(other.gameObject);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (IsAim(other.gameObject))
        {
            _onExit?.Invoke(other.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // 2D messages use the same filter and chains, so subscribers get the other GameObject
        // whichever physics reports it.
        if (IsAim(other.gameObject))
        {
            _onEnter?.Invoke(other.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (IsAim(other.gameObject))
        {
            _onExit?.Invoke(other.gameObject);
        }
    }
}
