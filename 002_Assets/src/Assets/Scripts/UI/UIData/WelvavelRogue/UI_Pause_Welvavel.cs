/*
 * Pause panel that runs the base show or hide logic first, then makes the in-game bag view and the
 * five equipment slots (head, weapon, back, front, flower) show their items on show and hide them
 * on hide.
 */
using UnityEngine;

public class UI_Pause_Welvavel:UI_Pause_Mono
{
    
    public UI_BagItemInGame UIBagItem;
    public UI_EquipSlot_InGame Head;
    public UI_EquipSlot_InGame Weapon;
    public UI_EquipSlot_InGame Back;
    public UI_EquipSlot_InGame Front;
    public UI_EquipSlot_InGame Flower;
    
    protected override void OnShow()
    {
        base.OnShow();
        UIBagItem.ShowItems();
        Head.ShowItem();
        Weapon.ShowItem();
        Back.ShowItem();
        Front.ShowItem();
        Flower.ShowItem();
        
    }
    
    protected override void OnHide()
    {
        base.OnHide();
        UIBagItem.HideItems();
        Head.HideItem();
        Weapon.HideItem();
        Back.HideItem();
        Front.HideItem();
        Flower.HideItem();
    }
}
