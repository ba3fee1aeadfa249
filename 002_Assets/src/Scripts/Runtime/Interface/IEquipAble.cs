/*
 * Contract for an equippable object: check whether a given equiper may take it, equip or unequip
 * it, look up transforms by point name, report the body point it occupies, and raise an event
 * carrying two GameObjects on each equip and unequip.
 */
using System;
using UnityEngine;

public interface IEquipAble
{
    GameObject Self { get; set; }
    
    GameObject Equiper { get; set; }


    Transform GetPoint(string pointName);
    
    bool JudgeCanEquip(GameObject equiper);
    
    void Equip(GameObject equiper);
    
    void UnEquip();
    
    BodyPointType GetEquipedBodypoint();
    
    event Action<GameObject, GameObject> OnEquip;
    
    event Action<GameObject, GameObject> OnUnEquip;

}
