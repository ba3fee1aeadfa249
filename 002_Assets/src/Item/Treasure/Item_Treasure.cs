/*
 * Treasure item that binds itself to the ground object it spawns. When picked, it plays its award
 * effect and sound at the pickup's position. The effect receives OnPickAction as a callback, and
 * subclasses override it to add pickup behavior.
 */
using Cysharp.Threading.Tasks;
using GARMERO.Item;
using UnityEngine;

public class Item_Treasure : ItemData
{
    public float IConScale = 1;
    public PlayerSkill PlayerSkill;

    public GARMERO.GameProgress.FxData Award_FX;
    public SoundDataNormal Award_Sound;

    public override GameObject CreateGroundItem(
        Vector3? spawnPos = null,
        ActiveItemData activeItme = null
    )
    {
        GameObject groundItem = base.CreateGroundItem(spawnPos, activeItme);
        // The spawned object must carry GroundItem_Treasure, or this call fails.
        groundItem.GetComponent<GroundItem_Treasure>().SetData(this);
        return groundItem;
    }

    public virtual void PickTreasure(GameObject trigger, GameObject self)
    {
        Debug_M.Log($"拾取物品:{name}");

        Award_FX.PlayFx(self.transform.position, default, null, OnPickAction);
        Award_Sound.PlaySound(self.transform.position);
    }

    protected virtual void OnPickAction() { }
}
