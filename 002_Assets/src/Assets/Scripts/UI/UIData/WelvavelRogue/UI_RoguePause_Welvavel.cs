/*
 * Rogue-mode pause panel with the same bag and five-slot show/hide handling as the plain pause
 * panel, but confirm closes this panel by name and the restart button switches between the bag and
 * a rogue info list.
 */
using TMPro;
using UnityEngine;

public class UI_RoguePause_Welvavel:UI_Pause_Mono
{
    public UI_BagItemInGame UIBagItem;
    public UI_RogueInfoContainer UIRogueInfoContainer;
    public TMP_Text ExchangeButtonText;
    public UI_EquipSlot_InGame Head;
    public UI_EquipSlot_InGame Weapon;
    public UI_EquipSlot_InGame Back;
    public UI_EquipSlot_InGame Front;
    public UI_EquipSlot_InGame Flower;
    

    /// <summary>
    /// Overrides the base confirm to close this panel through the UI manager under the key
    /// UIData_RoguePause.
    /// </summary>
    protected override void ButtonConfirm()
    {
        _UIManager.CloseUI("UIData_RoguePause");
    }

    protected override void OnShow()
    {
        base.OnShow();
        UIBagItem.ShowItems();
        Head.ShowItem();
        Weapon.ShowItem();
        Back.ShowItem();
        Front.ShowItem();
        Flower.ShowItem();
        // Runtime listeners are cleared first so repeated showings don't stack ExchangeShow
        // handlers, which also drops any earlier runtime handler on Restart.
        Restart.onClick.RemoveAllListeners();
        Restart.onClick.AddListener(ExchangeShow);
    }

    /// <summary>
    /// Uses the bag's active state as the current mode; after each swap the label names the view
    /// that was just hidden, which the next click brings back.
    /// </summary>
    private void ExchangeShow()
    {
        if (UIBagItem.gameObject.activeSelf)
        {
            ExchangeButtonText.text = "背包";
            UIBagItem.gameObject.SetActive(false);
            UIRogueInfoContainer.gameObject.SetActive(true);
            return;
        }
        ExchangeButtonText.text = "信息";
        UIBagItem.gameObject.SetActive(true);
        UIRogueInfoContainer.gameObject.SetActive(false);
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
