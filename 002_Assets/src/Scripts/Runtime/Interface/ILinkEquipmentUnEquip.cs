/*
 * Joins result, pooling and ground-drop links for equipment that can be unequipped; UnEquip
 * returns an ILinkLogicResult.
 */
using UnityEngine;

public interface ILinkEquipmentUnEquip : ILinkLogicResult, ILinkToPool, ILinkToGroundLogic
{
    GameObject GetEquipment();
    
    ILinkLogicResult UnEquip();
}
