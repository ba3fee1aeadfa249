/*
 * Declares a slot unit that reuses UnitWeaponSlots unchanged and adds IFlowerSlot, with no members
 * of its own.
 */
using DG.Tweening;
using GARMERO.Combat;
using GARMERO.Data;
using GARMERO.Frame;
using GARMERO.Item;
using GARMERO.Item.DragSystem;
using UnityEngine;
using VContainer;
namespace Welvavel
{
    public class UnitFlowerSlot : UnitWeaponSlots,IFlowerSlot
    {

    }
    
}
