/*
 * An immutable payload naming an item, the object that needs it and an amount.
 */
using GARMERO;
using GARMERO.Item;
using UnityEngine;


public struct OnAddItemToEvent
{
    public readonly ActiveItemData activeItem;
    public readonly GameObject Needer;
    public readonly int Amount;
    public OnAddItemToEvent(ActiveItemData activeItem,GameObject needer,int? amount=null)
    {
        this.activeItem = activeItem;
        Needer = needer;
        Amount = amount ?? 1;
        // An omitted amount becomes 1, then the range 1 to 10000 is enforced: 0 becomes 1 and
        // 25000 becomes 10000.
        Amount = Mathf.Clamp(Amount, 1, 10000);
    }
}
