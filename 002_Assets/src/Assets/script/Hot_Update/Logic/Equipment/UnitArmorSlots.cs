/*
 * Armor slot component that inherits equip-slot behaviour and adds nothing beyond IArmorSlots.
 */
using GARMERO;
using GARMERO.Equipment;
using UnityEngine;

public class UnitArmorSlots:UnitEquipAbleSlots,IArmorSlots
{
}
