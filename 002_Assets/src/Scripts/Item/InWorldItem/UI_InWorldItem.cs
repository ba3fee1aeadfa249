/*
 * Spawns an item's logic object in the world and hands UI data to the OnLogicInit hook through a
 * temporary field. CreateInWorldUI stores the data, calls CreateLogicGo and then clears the field.
 * OnLogicInit applies the sprite, text and colour only while that field is set.
 */
using GARMERO.Item;
using GARMERO;
using UnityEngine;
using GARMERO.UI;
    

[CreateAssetMenu(
    fileName = "UI_InWorldItem",
    menuName = "GameMain/ItemData/UI_InWorldItem",
    order = 1
)]
/// <summary>
/// 场景物品，将会被生成在场景作为Logic出现，通过CreateInWorldUI创建并传参可以获取到场景中的Logic
/// </summary>
public class UI_InWorldItem : ItemData
{
    UIActiveData? needUseActiveData;

    public GameObject CreateInWorldUI(
        UIActiveData? uiActiveData = null,
        Vector3? pos = null,
        ActiveItemData activeItemData = null
    )
    {
        needUseActiveData = uiActiveData;
        var logicGo = CreateLogicGo(pos, activeItemData);
        // Clearing the field keeps later spawns of this item from reusing stale UI data.
        needUseActiveData = null;
        return logicGo;
    }

    public override void OnLogicInit(GameObject willspawnLogic)
    {
        if (!needUseActiveData.HasValue)
            return;
        var data = needUseActiveData.Value;

        // Each setting is applied only when the data carries it and the spawned object implements
        // the matching interface.
        if (data.Sprite != null && willspawnLogic.TryGetInterface<IUISprite>(out var uiSprite))
        {
            uiSprite.SetImage(data.Sprite);
        }

        // An empty text leaves the object's existing text unchanged.
        if (data.Text.Length > 0 && willspawnLogic.TryGetInterface<IUIText>(out var uiText))
        {
            uiText.SetText(data.Text);
        }
        if (
            data.FontColor.HasValue && willspawnLogic.TryGetInterface<IUIColor>(out var uiColor)
        )
        {
            uiColor.SetColor(data.FontColor.Value);
        }
    }
}
