/*
 * Tints the item's lock image during a drag and resets it to white on cancel.
 */
using UnityEngine;
using GARMERO.Item;
using GARMERO.Item.DragSystem;
using GARMERO.UI;
using UnityEngine.UI;

public class UI_Welvavel_Item : UI_Item
{
    public Image LockColorSpriteRenderer;
    public override void OnDrag(Vector3 mouseworldpos)
    {
        base.OnDrag(mouseworldpos);
        // The image turns black when the player's equipped inventory holds this item and the hand
        // is over a container other than the item's own. In every other case it stays white.
        if (RoleData.Player.EquipItems.GetInventory.Contains(gameObject.GetActiveItemData())&&HandItem.Current.CurrentContainer !=gameObject.GetInterface<IClickAble>().GetContainer())
        {
            LockColorSpriteRenderer.color=Color.black;

        }
        else
        {
            LockColorSpriteRenderer.color = Color.white;

        }
    }
    public override void OnCancle(Vector3 mouseworldpos)
    {
        base.OnCancle(mouseworldpos);
        LockColorSpriteRenderer.color= Color.white;
    }
}
