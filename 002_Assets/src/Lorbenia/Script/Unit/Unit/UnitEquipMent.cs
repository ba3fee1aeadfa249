/*
 * Attaches an equipment unit to a holder and detaches it again. UnitEquipMent_D holds the rules,
 * chosen by the holder's name and the item's body point. Equip parents the unit, applies that
 * rule's transform, skin, collider, layer, animator and health, and wires events. It stores the
 * rule so that UnEquip can undo the same steps later. JudgeCanEquip checks beforehand that a rule
 * exists and that the target slot is empty.
 */
using System;
using GARMERO.Combat;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using Object = UnityEngine.Object;
using VContainer;

/// <summary>
/// One placement rule: the body slot, the local offset, rotation and scale, the holder's skin, the
/// layer, the animator, and the collider shape while held. A ColliderType of UseDefault leaves the
/// collider unchanged.
/// </summary>
public struct EquipMentRuleData

{
    public GameObject PrefabName;
    public bool IsUseDefault;
    public Vector3 OffsetPos;
    public Vector3 OffsetElur;
    public Vector3 OffsetScale;
    public BodyPointType EquipPoint;
    public Utility.WearSkinData EquiperSkin;
    public bool IsShow;
    public int EquipLayer;
    public ColliderType ColliderType;
    public Vector3 Offset;
    public Vector3 BoxColliderSize;
    public float Radius;
    public RuntimeAnimatorController RuntimeAnimatorController;

    private bool IsBoxCollider()
    {
        return ColliderType == ColliderType.Box;
    }

    private bool IsCircleCollider()
    {
        return ColliderType == ColliderType.Circle;
    }

    private bool IsDefault()
    {
        return ColliderType == ColliderType.UseDefault;
    }
}

/// <summary>
///     外观配置
/// </summary>
[CreateAssetMenu(fileName = "UnitEquipMent_D", menuName = "GARMEROFrame/UnitData/UnitEquipMent/UnitEquipMent_D",
    order = 1)]
public class UnitEquipMent_D : ScriptDataBase
{
    public readonly RayData FindGround;

    public readonly bool IsDropBackToolPool;

    public readonly SoundData EquipSound;

    public int MaxHealth;

    public readonly float Surtime = 2;

    /// <summary>
    /// Local scale given to the unit each time it is unequipped.
    /// </summary>
    public Vector3 UnEquipScale;

    /// <summary>
    /// Fallback rule. It is returned when no entry matches and stands in for entries with
    /// IsUseDefault. UnEquip restores the collider from it.
    /// </summary>
    public EquipMentRuleData DefaultRuleData;

    public EquipMentRuleData[] EquipMentRuleData;


    public BodyPointType GetDefaultBodyPoint()
    {
        return DefaultRuleData.EquipPoint;
    }

    /// <summary>
    /// Returns the first entry in array order where the entry's prefab name contains prefabName and
    /// the body point is equal, or any point when bodyPointType is null. Example: an entry prefab
    /// "KnightArmor" matches prefabName "Knight". Otherwise it returns DefaultRuleData, with isHave
    /// telling whether the default itself matches.
    /// </summary>
    public EquipMentRuleData GetEquipMentRuleData(string prefabName, out bool isHave,
        BodyPointType? bodyPointType = null)
    {
        EquipMentRuleData equipMentRuleData;
        if (EquipMentRuleData != null)
        {
            foreach (var equipMentRule in EquipMentRuleData)
            {
                equipMentRuleData = equipMentRule;
                // With IsUseDefault, the default's data and EquipPoint are used, but the name is
                // still tested against this entry's own prefab.
                if (equipMentRuleData.IsUseDefault) equipMentRuleData = DefaultRuleData;

                if (bodyPointType != null)
                {
                    Debug_M.Log(string.Format("prefabName:{0},ruleName:{1},panduan:{2},EquipPoint:{3},bodyPointType:{4}",
                        prefabName,
                        equipMentRule.PrefabName.name, equipMentRule.PrefabName.name.Contains(prefabName),
                        equipMentRuleData.EquipPoint,
                        bodyPointType));

                    Debug_M.Log(string.Format("prefabName:{0},Result:{1}", prefabName,
                        equipMentRule.PrefabName.name.Contains(prefabName) &&
                        (equipMentRuleData.EquipPoint == bodyPointType || bodyPointType == null)));
                }
                else
                {
                    Debug_M.Log("prefabName:" + prefabName + ",");
                }

                if (equipMentRule.PrefabName.name.Contains(prefabName) &&
                    (equipMentRuleData.EquipPoint == bodyPointType || bodyPointType == null))
                {
                    isHave = true;
                    return equipMentRuleData;
                }

                Debug_M.Log(string.Format("prefabName:{0} != {1},{2}", prefabName, equipMentRule.PrefabName.name,
                    equipMentRule.PrefabName.name.Contains(prefabName)));
            }

            if (EquipMentRuleData.Length == 0)
            {
                Debug_M.Log("prefabName:" + prefabName + ",EquipMentRuleData Is Zero");
            }
        }
        else
        {
            Debug_M.Log("prefabName:" + prefabName + ",EquipMentRuleData Is null");
        }

        // DefaultRuleData is returned in both branches; only isHave differs.
        if (DefaultRuleData.PrefabName.name.Contains(prefabName) &&
            (DefaultRuleData.EquipPoint == bodyPointType || bodyPointType == null))
        {
            isHave = true;
        }
        else
        {
            Debug_M.Log("prefabName:" + prefabName);
            isHave = false;
        }

        return DefaultRuleData;
    }
}

/// <summary>
/// Component that makes this object wearable on a holder with IBodyPoint, tracking what it is
/// attached to, and where, in Equiper and equipedBodypoint.
/// </summary>
public class UnitEquipMent : UnitBase, IEquipAble
{
    /// <summary>
    /// Named transforms for GetPoint. Names are compared ordinally and case-sensitively, the first
    /// match wins, and null means none matched.
    /// </summary>
    public WeaponPoint[] SomePoints;

    public UnitEquipMent_D _unitEquipMentD;

    [SerializeField] private Rigidbody2D _rigidbody2D;
    [SerializeField] private Collider2D _collider;

    /// <summary>
    /// The rule chosen in Equip. UnEquip reads it to undo the same slot, skin and animator.
    /// </summary>
    private EquipMentRuleData _equipMentRuleData;

    private BodyPointType equipedBodypoint;

    private bool _isHide;

    /// <summary>
    /// Set by UnEquip and cleared by Equip, so repeated UnEquip calls return at once.
    /// </summary>
    private bool _isUnEquiped;


    /// <summary>
    /// Item data that keeps this equipment's health between equips.
    /// </summary>
    private IActiveEquipment _activeEquipment;

    [Inject] private LogicManager _logicManager;

    public GameObject Self { get; set; }
    public GameObject Equiper { get; set; }

    public BodyPointType GetEquipedBodypoint()
    {
        return equipedBodypoint;
    }

    public event Action<GameObject, GameObject> OnEquip;
    public event Action<GameObject, GameObject> OnUnEquip;

    private void Awake()
    {
        // Equiper pointing at itself means not held; UnEquip restores this.
        Self = gameObject;
        Equiper = gameObject;

        _collider = GetComponent<Collider2D>();


        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    [Serializable]
    public struct WeaponPoint
    {
        public string Name;
        public Transform Point;
    }

    public override void Show()
    {
        _isHide = false;
    }

    public override void Hide()
    {
        // Clears all subscribers to both events when hidden.
        OnEquip = null;
        OnUnEquip = null;
        _isHide = true;
    }


    public Transform GetPoint(string pointName)
    {
        for (int i = 0; i < SomePoints.Length; i++)
            if (string.Equals(pointName, SomePoints[i].Name, StringComparison.Ordinal))
                return SomePoints[i].Point;

        return null;
    }

    /// <summary>
    /// Returns true only if the equiper has IBodyPoint, a rule matches its name and the item's body
    /// point, and that rule's slot has no child yet.
    /// </summary>
    public bool JudgeCanEquip(GameObject equiper)
    {
        Debug_M.Log(equiper.name + "寻找装备位置:" + gameObject.name);
        if (!equiper.TryGetInterface<IBodyPoint>(out var bodyPoint)) return false;

        var bodyPointType = (gameObject.GetActiveItemData() as IActiveEquipment)
            .BodyPointPart;
        Debug_M.Log(string.Format("{0}:{1},装备点是:{2}", equiper.name, gameObject.name, bodyPointType));
        var ruleData = _unitEquipMentD.GetEquipMentRuleData(equiper.name, out var isHave, bodyPointType);

        Debug_M.Log(string.Format("{0}获取装备数据:{1},isHave:{2}", equiper.name, gameObject.name, isHave));
        if (!isHave) return false;

        var bodyPointChildCount = bodyPoint.GetChildCount(ruleData.EquipPoint);
        Debug_M.Log(string.Format("{0}获取装备点数量:{1},equippoint:{2},bodyPointChildCount:{3}", equiper.name, gameObject.name,
            ruleData.EquipPoint, isHave));
        if (bodyPointChildCount > 0)
        {
            Debug_M.Log("判断JudgeCanEquip" + equiper.name + ":无法装备:" + gameObject.name + ":装备栏已经有这个装备了");
            return false;
        }

        return true;
    }


    /// <summary>
    /// Does not check isHave, so without a matching rule the default rule is applied. The equiper
    /// is expected to have IBodyPoint.
    /// </summary>
    public virtual void Equip(GameObject equiper)
    {
        equiper.TryGetInterface<IBodyPoint>(out var bodyPoint);

        var bodyPointType = (gameObject.GetActiveItemData() as IActiveEquipment)
            .BodyPointPart;


        _equipMentRuleData =
            _unitEquipMentD.GetEquipMentRuleData(equiper.name, out var isHave, bodyPointType);

        if (gameObject.TryGetInterface<I2DColliderIn3DSpace>(out var collider2DColliderIn3DSpace))
            collider2DColliderIn3DSpace.Remove2DGround();
        Equiper = equiper;


        bodyPoint.AddChild(_equipMentRuleData.EquipPoint, gameObject.transform);


        // A flipped holder mirrors X. Example: OffsetScale (1,1,1) becomes (-1,1,1).
        if (equiper.TryGetInterface<IFlipAble>(out var flipAble))
        {
            if (flipAble.IsNegation())
                gameObject.transform.localScale = new Vector3(-_equipMentRuleData.OffsetScale.x,
                    _equipMentRuleData.OffsetScale.y, _equipMentRuleData.OffsetScale.z);
            else
                gameObject.transform.localScale = new Vector3(_equipMentRuleData.OffsetScale.x,
                    _equipMentRuleData.OffsetScale.y, _equipMentRuleData.OffsetScale.z);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(_equipMentRuleData.OffsetScale.x,
                _equipMentRuleData.OffsetScale.y, _equipMentRuleData.OffsetScale.z);
        }


        gameObject.transform.localRotation =
            Quaternion.Euler(_equipMentRuleData.OffsetElur);
        gameObject.transform.localPosition = _equipMentRuleData.OffsetPos;


        // A rule with IsShow false keeps the unit attached but inactive.
        if (_equipMentRuleData.IsShow)
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);


        Utility.WearSkinDataExtension.WearClothes(Equiper, _equipMentRuleData.EquiperSkin);


        // When the holder's logic hides, this unit returns to the pool. UnEquip removes this
        // handler.
        if (equiper.TryGetInterface<ILogic>(out var equiperLogicBase))
            equiperLogicBase.OnLogicHide += OnEquiperLogicHide;


        if (gameObject.TryGetInterface<ISortingOrder>(out var sortingOrder))
            sortingOrder.SetLayer(_equipMentRuleData.EquipLayer);


        // On the first equip, the item's health is seeded with MaxHealth. After that, the stored
        // health is restored. Example: with MaxHealth 10, damage to 6 and a later re-equip, the
        // unit starts at 6. OnHealthChange writes changes back.
        if (gameObject.TryGetComponent(out IHealth health))
        {
            _activeEquipment = gameObject.GetActiveItemData() as IActiveEquipment;
            health.ResetHealth(_unitEquipMentD.MaxHealth);

            if (_activeEquipment.First)
            {
                _activeEquipment.Health = _unitEquipMentD.MaxHealth;
                _activeEquipment.First = false;
            }

            health.CurrentHealth.Value = _activeEquipment.Health;

            health.CurrentHealth.OnValueChanged += OnHealthChange;
        }

        OnEquip?.Invoke(gameObject, equiper);


        var unitMinis = gameObject.GetInterfaces<IUnitMini>();
        if (unitMinis != null)
            foreach (var unitMini in unitMinis)
                unitMini.UnitMiniClose();

        // A UseDefault collider takes the default rule's shape. If that is also UseDefault,
        // SetCollider changes nothing.
        var rule = _equipMentRuleData;
        if (_equipMentRuleData.ColliderType == ColliderType.UseDefault) rule = _unitEquipMentD.DefaultRuleData;

        SetCollider(rule);

        // The unit takes its camp from its holder; UnEquip resets it.
        gameObject.ToolCombat().SetCampType(Equiper);
        equipedBodypoint = _equipMentRuleData.EquipPoint;
        _isUnEquiped = false;


        if (_equipMentRuleData.RuntimeAnimatorController != null &&
            equiper.TryGetInterface<IPlayAnimation>(out var playAnimation))
        {
            playAnimation.ReBindAnimator(_equipMentRuleData.RuntimeAnimatorController);
        }

        ((gameObject.GetInterface<IActiveItemData>().ActiveData as ActiveEquipmentItemData)!).IsEquiped = true;

        // Held units are moved by their parent rather than by physics.
        if (_rigidbody2D != null) _rigidbody2D.isKinematic = true;
    }


    /// <summary>
    /// Undoes Equip in roughly reverse order, using the stored rule and the current Equiper.
    /// </summary>
    public virtual void UnEquip()
    {
        if (_isUnEquiped) return;


        ((gameObject.GetInterface<IActiveItemData>().ActiveData as ActiveEquipmentItemData)!).IsEquiped = false;
        // Reactivates the unit, since IsShow false may have hidden it.
        gameObject.SetActive(true);
        Equiper.GetInterface<IBodyPoint>().RemoveChild(_equipMentRuleData.EquipPoint, transform);

        Utility.WearSkinDataExtension.RemoveClothes(Equiper, _equipMentRuleData.EquiperSkin);

        var unitMinis = gameObject.GetInterfaces<IUnitMini>();
        if (unitMinis != null)
            foreach (var unitMini in unitMinis)
                unitMini.UnitMiniOpen();


        if (Equiper.TryGetInterface<ILogic>(out var equiperLogicBase))
            equiperLogicBase.OnLogicHide -= OnEquiperLogicHide;


        if (gameObject.TryGetComponent(out IHealth health))
            health.CurrentHealth.OnValueChanged -= OnHealthChange;


        // Physics and the 2D ground are restored only when a Rigidbody2D exists.
        if (_rigidbody2D != null)
        {
            _rigidbody2D.isKinematic = false;
            if (gameObject.TryGetInterface<I2DColliderIn3DSpace>(out var collider2DColliderIn3DSpace))
                collider2DColliderIn3DSpace.Show2DGround();
        }

        if (_collider != null) _collider.enabled = true;

        if (gameObject.TryGetInterface<ISortingOrder>(out var sortingOrder))
            sortingOrder.FreshLayer();

        // Restores the default collider shape whatever the held rule set.
        SetCollider(_unitEquipMentD.DefaultRuleData);


        if (gameObject.TryGetInterface<ICampType>(out var campType))
            campType.ResetCampType();

        // Fired while Equiper is still the holder, before it is reset below.
        OnUnEquip?.Invoke(gameObject, Equiper);


        if (_equipMentRuleData.RuntimeAnimatorController != null &&
            Equiper.TryGetInterface<IPlayAnimation>(out var playAnimation))
        {
            playAnimation.ReBindAnimator(null);
        }

        Equiper = gameObject;
        equipedBodypoint = BodyPointType.None;
        _isUnEquiped = true;
        transform.localScale = _unitEquipMentD.UnEquipScale;
    }


    private void OnHealthChange(int health)
    {
        _activeEquipment.Health = health;
    }


    /// <summary>
    /// The rule's ColliderType must match the collider attached, since the cast to CircleCollider2D
    /// or BoxCollider2D throws otherwise.
    /// </summary>
    private void SetCollider(EquipMentRuleData equipMentRuleData)
    {
        switch (equipMentRuleData.ColliderType)
        {
            case ColliderType.UseDefault:
                break;
            case ColliderType.Circle:

                var circleCollider2D = (CircleCollider2D)_collider;
                circleCollider2D.radius = equipMentRuleData.Radius;
                circleCollider2D.offset = equipMentRuleData.Offset;
                break;
            case ColliderType.Box:
                var boxCollider2D = (BoxCollider2D)_collider;
                boxCollider2D.offset = equipMentRuleData.Offset;
                boxCollider2D.size = equipMentRuleData.BoxColliderSize;
                break;
        }
    }


    /// <summary>
    /// The holder hid, so this equipment returns to the pool.
    /// </summary>
    private void OnEquiperLogicHide()
    {
        LogicToPool();
    }
}
