/*
 * Routes items that reach the player. Consumables are turned straight into sun, coins or extra bag
 * slots and never stored. Other items go into the item bag and, when they are equipment, also into
 * the armor, weapon or flower slots as pooled objects. Show subscribes to the add-item event and
 * Hide disposes the subscription, so events are handled only while shown. Receive can also be
 * called directly. The slots and the bag are looked up once in Awake.
 */
using System;
using System.Linq;
using MessagePipe;
using GARMERO;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using VContainer;

public class UnitPlayerReceiveItem : UnitBase,IReceive<ActiveItemData>
{
    [Inject]
    private ISubscriber<OnAddItemToEvent> _onGetItemEvent;
    
    [Inject]
    private ItemManager _itemManager;
    
    [Inject]
    private WelvavelGameData _gameData;

    [Inject]
    private LogicManager _logicManager;

    private IDisposable _disposable;

    private IWeaponSlots _weaponSlots;
    private IArmorSlots _armorSlots;
    private IFlowerSlot _flowerSlot;

    private IItemBag _itemBag;

    public PickEquipmentType Picktype = PickEquipmentType.Exchange;
    void Awake()
    {
        _weaponSlots = gameObject.GetInterface<IWeaponSlots>();
        _armorSlots = gameObject.GetInterface<IArmorSlots>();
        _flowerSlot = gameObject.GetInterface<IFlowerSlot>();
        _itemBag = gameObject.GetInterface<IItemBag>();
    }
    
    public override void Show()
    {
        _disposable = _onGetItemEvent.Subscribe(OnGetItemEvent);
    }

    public override void Hide()
    {
        if (_disposable != null)
        {
            _disposable.Dispose();
            _disposable = null;
        }
    }

    public void  Receive(ActiveItemData thing)
    {
        Debug_M.Log(gameObject.name + " : Receive : " + thing.ItemData.ItemName);
        bool isAppended = false;
        // This is null when the item does not implement IActiveEquipment. Only the equipment
        // branches read it.
        var activeEquipment = thing as IActiveEquipment;
        GameObject newEquipment = null;
        
        // A Flower item is ignored completely, neither stored nor placed on the ground, until the
        // player role has the Flower skill.
        if (thing.ItemData.ItemType.HasFlag(ItemType.Flower) && !_gameData.PlayerRoleData.ContainSkill(PlayerSkill.Flower))
        {
            return;
        }

        // Without an item bag nothing is handled, not even consumables, because this check comes
        // before them.
        if (_itemBag == null)
        {
            return;
        }
        
        // Every flag that is present adds its own amount, so an item flagged both Sun and Coin
        // adds both.
        if (thing.ItemData.ItemType.HasFlag(ItemType.Consumables))
        {
            if (thing.ItemData.ItemType.HasFlag(ItemType.Sun))
            {
                _gameData.PlayerRoleData.GetSunData().Value += thing.ItemData.SunAmount;
            }
                
            if (thing.ItemData.ItemType.HasFlag(ItemType.Coin))
            {
                _gameData.PlayerRoleData.GetCoinData().Value += thing.ItemData.CoinAmount;
            }

            if (thing.ItemData.ItemType.HasFlag(ItemType.AddSlot))
            {
                // For example, 8 slots plus an AddSlotAmount of 2 gives 10.
                _gameData.PlayerRoleData.BagItems.GetInventory.ContainerCount += thing.ItemData.AddSlotAmount;
            }

            return;
        }

        // A full bag still accepts an item it already contains. Any other item is spawned on the
        // ground at the player's position, so it is not lost.
        if (_itemBag.IsFull() && !_itemBag.Contains(thing))
        {
            thing.ItemData.CreateGroundItem(transform.position,thing);
            return;
        }
        
        // The bag entry is added before the slot logic, so the item is recorded in the bag even if
        // a slot refuses its object below.
        _itemBag.AppendItem(thing);
        if (thing.ItemData.ItemType.HasFlag(ItemType.Equipment))
        {
            if (thing.ItemData.ItemType.HasFlag(ItemType.Armor))
            { 
                var armorGo = thing.ItemData.CreateLogicGo(transform.position,thing);
                
                // Exchange first unequips whatever occupies this item's body point and pools it,
                // then equips the new object. Other pick types only append.
                if (Picktype == PickEquipmentType.Exchange)
                {
                    _armorSlots.GetEquipmentByBodyPoint(activeEquipment.BodyPointPart).ToolEquipment().UnEquip().BackToPool();
                    isAppended = _armorSlots.AppendItem(armorGo);
                }
                else
                {
                    isAppended = _armorSlots.AppendItem(armorGo);
                }

                newEquipment = armorGo;
            }
            else if (thing.ItemData.ItemType.HasFlag(ItemType.Weapon))
            {
                var weaponGo = thing.ItemData.CreateLogicGo(transform.position,thing);
               
                Debug_M.Log($"Picktype:{Picktype}");
                if (Picktype == PickEquipmentType.Exchange)
                {
                    _weaponSlots.GetEquipmentByBodyPoint(activeEquipment.BodyPointPart).ToolEquipment().UnEquip().BackToPool();
                    isAppended = _weaponSlots.AppendItem(weaponGo);
                    Debug_M.Log($"{gameObject.name}AppendItem Result:{isAppended}");
                }
                else
                {
                    isAppended = _weaponSlots.AppendItem(weaponGo);
                }

                newEquipment = weaponGo;
            }
            else if (thing.ItemData.ItemType.HasFlag(ItemType.Flower))
            {
                var flowerGo = thing.ItemData.CreateLogicGo(transform.position,thing);
                Debug_M.Log($"Picktype:{Picktype}");
                if (Picktype == PickEquipmentType.Exchange)
                {
                    _flowerSlot.GetEquipmentByBodyPoint(activeEquipment.BodyPointPart).ToolEquipment().UnEquip().BackToPool();
                    isAppended = _flowerSlot.AppendItem(flowerGo);
                    Debug_M.Log($"{gameObject.name}AppendItem Result:{isAppended}");
                }
                else
                {
                    isAppended = _flowerSlot.AppendItem(flowerGo);
                }

                newEquipment = flowerGo;
            }
        }

        // An object that a slot refused goes back to the pool and is not left in the scene.
        if (!isAppended)
        {
            newEquipment.ToolEquipment().BackToPool();
        }
    }

    private void OnGetItemEvent(OnAddItemToEvent onAddItemToEvent)
    {
        // Each subscriber receives every event, so only events whose Needer is this object are
        // handled. Amount repeats Receive with the same item, so an Amount of 3 gives three calls.
        if (onAddItemToEvent.Needer == this.gameObject)
        {
            Debug_M.Log($"ReceiveThing:{onAddItemToEvent.activeItem.ItemData.ItemName},amount:{onAddItemToEvent.Amount}");
            for (int i = 0; i < onAddItemToEvent.Amount; i++)
            {
                Receive(onAddItemToEvent.activeItem);
            }
        }
    }
}
