/*
 * Defines an item asset that spawns its ground, logic and UI forms through the injected logic
 * manager, plus the per-instance record those forms share. Each Create method builds an object
 * from the matching prefab, with OnInit and OnShow passed as overridable hooks. If the object
 * exposes IActiveItemData, it then gets an ActiveItemData, reusing a passed record so one item
 * keeps its state across forms. BackToPool returns an object through the same manager.
 */
using System;
using UnityEngine;
using VContainer;
using BelmeLix.Data;
using Random = UnityEngine.Random;

[CreateAssetMenu(fileName = "ItemData", menuName = "GARMEROFrame/Item/ItemData", order = 1)]
public class ItemData : ScriptDataBase {


    public string ItemName = "阳光手套";
    public string Information = "可以收集阳光";
    public ItemType ItemType;
    public Sprite ItemSprite;
    public GameObject GroundItemPrefab;
    public GameObject LogicPrefab;
    public GameObject UIPrefab;
    /// <summary>
    /// Set by VContainer injection; until then the Create methods and BackToPool cannot run.
    /// </summary>
    [Inject]
    protected LogicManager _logicManager;
    [Inject]
    protected ObjectPoolManager _poolManager;



    public ActiveItemData CreateActiveItemData() => ActiveItemData.Create(this);


    public virtual GameObject CreateGroundItem(Vector3? spawnPos = null, ActiveItemData activeItme = null) {
        // With no position the object spawns at the origin, and that same position is stored on
        // the record.
        spawnPos ??= Vector3.zero;
        var result = _logicManager.ShowLogic(this, GroundItemPrefab, spawnPos, null, OnInit, OnShow, null);
        // The record is created even when the spawned object has no IActiveItemData to receive it.
        if (activeItme == null) activeItme = CreateActiveItemData();
        if (result.TryGetInterface<IActiveItemData>(out var groundItem)) {
            activeItme.GroundItemPos = spawnPos.Value;
            groundItem.ActiveData = activeItme;
        }
        return result;
    }
    public virtual GameObject CreateLogicGo(Vector3? spawnPos = null, GameObject preObject = null, ActiveItemData activeItemData = null) {

        var result = _logicManager.ShowLogic(this, LogicPrefab, spawnPos, preObject, OnInit, OnShow, null);
        if (result.TryGetInterface<IActiveItemData>(out var hold)) {
            if (activeItemData == null) activeItemData = CreateActiveItemData();

            hold.ActiveData = activeItemData;

        }
        return result;
    }


    public virtual GameObject CreateUIItem(ActiveItemData activeItemData = null, Vector3? anchorPos = null, Transform parent = null) {
 
        var result = _logicManager.ShowUILogic(this, UIPrefab, anchorPos, OnInit, OnShow, parent);
        if (result.TryGetInterface<IActiveItemData>(out var groundItem)) {
            if (activeItemData == null) activeItemData = CreateActiveItemData();
            groundItem.ActiveData = activeItemData;
        }
        // Forces unit scale on the returned UI object whatever its prefab or parent.
        result.transform.localScale = Vector3.one;
        return result;
    }
    protected virtual void OnShow(GameObject willspawnLogic) {
    }
    protected virtual void OnInit(GameObject willspawnLogic) {
    }

    public void BackToPool(GameObject Object) {
        _logicManager.LogicToPool(Object);
    }
}



[System.Serializable]
public class ActiveItemData : IReference {
    public Vector3 GroundItemPos;

    [SerializeReference]
    private SavedSerilizedScripatable<ItemData> savedItemData;


    public void Clear() {

    }

    public ItemData ItemData {
        // Null until an asset has been assigned.
        get => savedItemData != null ? savedItemData.Get : null;
        set => savedItemData = new(value);

    }

    public static ActiveItemData Create(ItemData itemData, Vector3? groundItemPos = null) {
        // Outside play mode the reference pool is skipped and a plain instance is made.
        var result = Application.isPlaying ? ReferencePool.Acquire<ActiveItemData>() : new ActiveItemData();
        result.ItemData = itemData;
        if (groundItemPos != null) {
            result.GroundItemPos = groundItemPos.Value;
        }
        return result;
    }


}
