/*
 * Player singleton logic. OnInit caches the player's capability interfaces and input wrapper, so
 * it must run before OnShow uses them. OnShow enables aiming, hooks pick, weapon and armor input
 * and death, opens the sun, coin and health HUDs, and binds equipment and bag data. OnHide unhooks
 * the input handlers. Update either replays the death animation or turns the player toward the
 * mouse, with a short cooldown between flips. The class also keeps one in-water buff id and
 * exposes the SunHand skill that sun pickups query.
 */
using MessagePipe;
using GARMERO.Combat;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.UI;
using UnityEngine;
using VContainer;
using BuffData = GARMERO.GameProgress.BuffData;

public class Logic_Player : LogicSingleton<Logic_Player>
{
    /// <summary>
    /// Minimum seconds between two facing flips.
    /// </summary>
    private readonly float TURNCD = 0.1f;

    public BuffData InWaterBuffData;

    public GameObject FlowerPotRender;
    
    private IFlipAble _flipAble;
    private IAimAble _aimAble;
    private IPlayAnimation _playAnimation;
    private IEquipAbleSlots _equipAbleSlots;

    [SerializeField] private Logic_Player_D _playerD;

    [Inject] private readonly InputManager _inputManager;

    [Inject] private readonly LogicManager _logicManager;
    
    [Inject] private readonly IPublisher<OnGameOverEvent> _iSubGameOver;
    
    [Inject] private readonly IBuffManager _buffManager;
    
    [Inject] private readonly UIManager _uiManager;
    
    [Inject] private readonly WelvavelGameData WelvavelGameData;
    
    PlayerInputWrapper _playerInputWrapper;

    public RuntimeAnimatorController noweaponAnimator;

    bool _isDie;

    protected override void OnInit()
    {
        _flipAble = gameObject.GetInterface<IFlipAble>();
        _aimAble = gameObject.GetInterface<IAimAble>();
        _playAnimation = gameObject.GetInterface<IPlayAnimation>();
        _equipAbleSlots = gameObject.GetInterface<IEquipAbleSlots>();
        FlowerPotRender.SetActive(false);
        _playerInputWrapper = _inputManager.PlayerInput;
    }

    protected override void OnShow()
    {
        _aimAble.Enable();
        _isDie = false;
        _playerInputWrapper.onPickStart += PickSomeThing;


        // Die runs when the IDieAble reports death.
        gameObject.GetInterface<IDieAble>().OnDie += Die;
        var gui = ManagerBase<UIManager>.Instance;
        string path;

        path = "SunData";
        // Each HUD is opened with only its last argument set, which is the value it displays.
        gui.OpenUI(path, new UIActiveData(null, null, null, null, null, null, WelvavelGameData.PlayerRoleData.GetSunData()));
        path = "CoinData";
        gui.OpenUI(path, new UIActiveData(null, null, null, null, null, null, WelvavelGameData.PlayerRoleData.GetCoinData()));
        path = "PlayerBloodShow";
        gui.OpenUI(path, new UIActiveData(null, null, null, null, null, null,gameObject.GetInterface<IHealth>().CurrentHealth));

        // The dir from input is passed straight to the slot switch, for weapons and armor alike.
        _playerInputWrapper.onExchangeWeaponStart += SwitchWeapon;
        _playerInputWrapper.onExchangeArmorStart += SwitchArmor ;

        EquipRoleData();
    }

    protected override void OnHide()
    {
        _playerInputWrapper.onPickStart -= PickSomeThing;
        _playerInputWrapper.onExchangeWeaponStart -= SwitchWeapon;
        _playerInputWrapper.onExchangeArmorStart -= SwitchArmor;
        ManagerBase<UIManager>.Instance.CloseUI("SunData");
        ManagerBase<UIManager>.Instance.CloseUI("PlayerBloodShow");
    }

    private void PickSomeThing()
    {
        _playAnimation.PlayAnimation("pick");
        Debug_M.Log("Play Pick");
    }

    private void SwitchWeapon(int dir)
    {
        gameObject.GetInterface<IWeaponSlots>().ToolEquipmentSlot()
            .SwitchWeapon(BodyPointType.RightWeaponPos, dir);
    }
    
    private void SwitchArmor(int dir)
    {
        gameObject.GetInterface<IArmorSlots>().ToolEquipmentSlot()
            .SwitchWeapon(BodyPointType.ArmorPoint, dir);
    }

    protected override void OnPause()
    {
    }

    protected override void OnResume()
    {
    }

    /// <summary>
    /// Time after which the next facing flip is allowed.
    /// </summary>
    float currentTurnCd = 0;

    /// <summary>
    /// Last facing returned. It starts at 0, so the first mouse reading flips without waiting.
    /// </summary>
    int _beforeAimpoint = 0;

    private void Update()
    {
        if (_isDie)
        {
            // After death the die animation is requested every frame and facing is no longer
            // updated.
            _playAnimation.PlayAnimation("die");
            return;
        }

        int face = GetFace();

        _flipAble.SetFace(face);
        
    }

    /// <summary>
    /// Binds every equip slot interface to the player's equipment and the bag to its bag items. It
    /// then passes each item already marked as equipped to the receiver, equips a weapon from the
    /// bag, and shows the flower pot when the Flower skill is held.
    /// </summary>
    private void EquipRoleData()
    {
        foreach (var slots in gameObject.GetInterfaces<IEquipAbleSlots>())
        {
            slots.BindData(RoleData.Player.EquipItems);
        }

        gameObject.GetInterface<IItemBag>().BindData(WelvavelGameData.PlayerRoleData.BagItems);
        var dates = WelvavelGameData.PlayerRoleData.EquipItems.GetInventory.GetAllItem();
        var receiver = gameObject.GetInterface<IReceive<ActiveItemData>>();
        foreach (var data in dates)
        {
            // Only items that are IActiveEquipment and flagged as equipped are pushed to the
            // receiver.
            if (data is IActiveEquipment activeEquipment)
            {
                if (activeEquipment.IsEquiped)
                {
                    receiver.Receive(data);
                }
            }
        }
        
        gameObject.ToolRole().EquipAnyWeaponFromBag();
        if (RoleData.Player.ContainSkill(PlayerSkill.Flower))
        {
            FlowerPotRender.SetActive(true);
        }
    }

    /// <summary>
    /// Ends any rush, passes ControllerState.Other to movement and input, and disables aiming. It
    /// then publishes game over and sets _isDie, so Update switches to the die animation.
    /// </summary>
    private void Die(DamageInfo damageInfo)
    {
        gameObject.GetInterface<IRushAble>().RushOver();
        gameObject.GetInterface<IWalkAble>().EnableMovement(ControllerState.Other, 1);
        _aimAble.Disable();
        _inputManager.SetPlayerInputEnable(ControllerState.Other, 2);

        _iSubGameOver.Publish(new OnGameOverEvent());

        _isDie = true;
        _playAnimation.PlayAnimation("hold_gun_idle");
        _playAnimation.PlayAnimation("stand_move");
    }

    private int buffId;

    /// <summary>
    /// buffId 0 means no buff is active, so repeated water entries add only one buff.
    /// </summary>
    public void InWaterBuff()
    {
        if (buffId == 0)
        {
            buffId = _buffManager.AddBuff(InWaterBuffData, HolderData.Create(gameObject));
        }
    }

    /// <summary>
    /// Removes the buff only if one was added, then resets the id so the next entry can add it
    /// again.
    /// </summary>
    public void OutWaterBuff()
    {
        if (buffId != 0)
        {
            _buffManager.RemoveBuffById(buffId);
            buffId = 0;
        }
    }

    private int GetFace()
    {
        // 1 when the mouse's world x is right of the player, otherwise -1, including when they are
        // level.
        int face = _inputManager.GetMouseWorldPos(false).x - transform.position.x > 0 ? 1 : -1;

        // Example: facing 1, the mouse moves left at 5.00 and the cooldown has passed, so facing
        // becomes -1 and the next flip waits until 5.10. Moving back right at 5.05 keeps -1 until
        // a frame at or after 5.10.
        if (_beforeAimpoint != face)
        {
            if (Time.time >= currentTurnCd)
            {
                currentTurnCd = Time.time + TURNCD;
                _beforeAimpoint = face;
                return _beforeAimpoint;
            }
        }

        return _beforeAimpoint;
    }
    
    public override void OnBackToPool()
    {
        base.OnBackToPool();
        Debug_M.Log("Player BackToPoo");
    }

    public void OpenHandSunSkill()
    {
        WelvavelGameData.PlayerRoleData.AddSkill(PlayerSkill.SunHand);
    }
    
    /// <summary>
    /// Checked by the sun pickups before they fly to the player.
    /// </summary>
    public bool IsOpenHandSunSkill()
    {
        return WelvavelGameData.PlayerRoleData.ContainSkill(PlayerSkill.SunHand);
    }
}
