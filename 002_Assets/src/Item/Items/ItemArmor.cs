/*
 * An editor-creatable asset subclass of ItemEquipment that adds no members of its own.
 */
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "ItemArmor", menuName = "GARMEROFrame/Item/ItemArmor", order = 1)]
public class ItemArmor : ItemEquipment
{
    
}
