/*
 * Routes items that reach a zombie, using the player's flow without consumables or flowers. Each
 * item goes into the zombie's bag. Armor or weapon equipment also gets a pooled object placed in
 * the matching slot. Show subscribes to nothing, so in this code items arrive only through direct
 * Receive calls.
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

public class UnitZombieReceiveItem : UnitBase, IReceive<ActiveItemData>
{
    [Inject]
    private ISubscriber<OnAddItemToEvent> _onGetItemEvent;

    [Inject]
    private ItemManager _itemManager;

    [Inject] private LogicManager _logicManager;

    private IDisposable _disposable;

    private IWeaponSlots _weaponSlots;
    private IArmorSlots _armorSlots;

    private IItemBag _itemBag;

    public PickEquipmentType Picktype = PickEquipmentType.Exchange;

    private void Awake()
    {
        _weaponSlots = gameObject.GetInterface<IWeaponSlots>();
        _armorSlots = gameObject.GetInterface<IArmorSlots>();

        _itemBag = gameObject.GetInterface<IItemBag>();
    }

    public override void Show()
    {
    }

    public override void Hide()
    {
        if (_disposable != null)
        {
            _disposable.Dispose();
            _disposable = null;
        }
    }

    public void Receive(ActiveItemData thing)
    {
        Debug_M.Log(gameObject.name + " : Receive : " + thing.ItemData.ItemName);
        bool isAppended = false;
        var activeEquipment = thing as IActiveEquipment;
        GameObject newEquipment = null;

        if (_itemBag == null)
        {
            return;
        }

        // A full bag still accepts items it already contains. Any other item is dropped on the
        // ground at the zombie's position.
        if (_itemBag.IsFull() && !_itemBag.Contains(thing))
        {
            thing.ItemData.CreateGroundItem(transform.position, thing);
            return;
        }

        // Every item that gets this far enters the bag, including non-equipment, which gets no
        // slot object.
        _itemBag.AppendItem(thing);

        if (thing.ItemData.ItemType.HasFlag(ItemType.Equipment))
        {
            if (thing.ItemData.ItemType.HasFlag(ItemType.Armor))
            {
                var armorGo = thing.ItemData.CreateLogicGo(transform.position, thing);

                // Exchange unequips and pools whatever occupies this body point before equipping
                // the new object. Other pick types only append.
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
                var weaponGo = thing.ItemData.CreateLogicGo(transform.position, thing);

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
            
            // This check sits inside the equipment branch, so it runs only for equipment. A
            // refused object goes back to the pool.
            if (!isAppended)
            {
                newEquipment.ToolEquipment().BackToPool();
            }
        }
    }
}
