/*
 * Keeps the player's persistent state: sun and coin counters, skill flags, a list of stored items,
 * and two fixed-size inventories, an 8-slot bag and 10-slot equipment. The static Player instance
 * is the one that consumables credit, whichever instance receives the item, so Player must be set
 * before any consumable is added. Fields that can come back null after loading, such as the
 * counters, storage list and inventories, are rebuilt when first accessed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
[Serializable]
public class EquipMentData : ISaveReadAble, IInterface
{
  [SerializeReference] public ActiveItemData ActiveItemData;
  public BodyPointType EquipPoint;

  public EquipMentData(ActiveItemData activeItemData, BodyPointType equipPoint)
  {
    ActiveItemData = activeItemData;
    EquipPoint = equipPoint;
  }
}

[Serializable]
public class RoleData : ISaveReadAble, IInterface
{
  public static RoleData Player;
  /// <summary>
  /// Set in the constructor, while CoinData starts null and is only created by GetCoinData.
  /// </summary>
  [SerializeReference] private IntegerVariable SunData;
  [SerializeReference] private IntegerVariable CoinData;
  [SerializeField] private PlayerSkill skill;
  [SerializeReference] private List<ActiveItemData> storages;

  /// <summary>
  /// Recreates an empty 8-slot bag if the serialized field is null.
  /// </summary>
  public Inventory BagItems
  {
    get
    {
      if (_bagitems != null)
      {
        return _bagitems;
      }

      return _bagitems = new Inventory(8);
    }
  }

  public Inventory EquipItems
  {
    get
    {
      if (_equipItems != null)
      {
        return _equipItems;
      }

      return _equipItems = new Inventory(10);
    }
  }

  [SerializeReference] private Inventory _bagitems;
  [SerializeReference] private Inventory _equipItems;
  public int RoguePass;

  public RoleData()
  {
    SunData = new IntegerVariable(0);
    storages = new List<ActiveItemData>();
    _bagitems = new Inventory(8);
    _equipItems = new Inventory(10);
  }

  public ItemEquipment needEquipmentData;
  public ItemData needStorageData;

  public void Editor_AddEquipmentItem()
  {
    EquipItems.GetInventory.AddItem(needEquipmentData.CreateActiveItemData());
  }

  public void Editor_AddItem()
  {
    AddStoragesItem(needStorageData.CreateActiveItemData());
  }

  public event Action<ActiveItemData> OnStorageChange;

  public List<ActiveItemData> GetStorages()
  {
    if (storages == null)
    {
      storages = new List<ActiveItemData>();
    }

    // Drops null entries on every call, so callers never receive nulls.
    storages.RemoveAll(item => item == null);
    return storages;
  }

  public bool AddStoragesItem(ActiveItemData activeItem)
  {
    if (activeItem == null)
    {
      return false;
    }

    // Rejects an item already held, so adding it twice neither duplicates it nor raises the event
    // again.
    if (storages.Contains(activeItem))
    {
      return false;
    }

    // Consumables are applied and then discarded rather than stored, and OnStorageChange is not
    // raised for them; one item flagged both Sun and Coin adds both amounts.
    if (activeItem.ItemData.ItemType.HasFlag(ItemType.Consumables))
    {
      if (activeItem.ItemData.ItemType.HasFlag(ItemType.Sun))
      {
        Player.GetSunData().Value += activeItem.ItemData.SunAmount;
      }

      if (activeItem.ItemData.ItemType.HasFlag(ItemType.Coin))
      {
        Player.GetCoinData().Value += activeItem.ItemData.CoinAmount;
      }

      if (activeItem.ItemData.ItemType.HasFlag(ItemType.AddSlot))
      {
        // Grows bag capacity, for example from 8 slots to 10 when AddSlotAmount is 2.
        Player.BagItems.GetInventory.ContainerCount += activeItem.ItemData.AddSlotAmount;
      }

      return true;
    }

    storages.Add(activeItem);
    OnStorageChange?.Invoke(activeItem);
    return true;
  }

  public void RemoveStoragesItem(ActiveItemData activeItem)
  {
    storages.Remove(activeItem);
    // Raised even if the item was not in the list.
    OnStorageChange?.Invoke(activeItem);
  }

  #region 保存加载

  public IntegerVariable GetSunData()
  {
    if (SunData == null)
    {
      SunData = new IntegerVariable(0);
    }

    return SunData;
  }

  public IntegerVariable GetCoinData()
  {
    if (CoinData == null)
    {
      CoinData = new IntegerVariable(0);
    }

    return CoinData;
  }

  public void SetSunData(IntegerVariable sunData)
  {
    SunData = sunData;
  }

  #endregion

  public void AddSkill(PlayerSkill getskill)
  {
    // Flags accumulate by OR, and ContainSkill with combined flags is true only when every bit is
    // set.
    skill |= getskill;
  }

  public bool ContainSkill(PlayerSkill findskill)
  {
    return skill.HasFlag(findskill);
  }
}

public class Inventory
{
  [SerializeReference] private SerializableContainerList<ActiveItemData> _inventory;

  /// <summary>
  /// Replaced by the constructor's count, which sizes the container when GetInventory first builds
  /// it.
  /// </summary>
  [SerializeField] private int _inventoryCount = 8;

  public SerializableContainerList<ActiveItemData> GetInventory
  {
    get
    {
      if (_inventory == null)
      {
        _inventory = new SerializableContainerList<ActiveItemData>(_inventoryCount);
        return _inventory;
      }

      return _inventory;
    }
  }

  public Inventory(int inventoryCount)
  {
    _inventoryCount = inventoryCount;
  }
}
