/*
 * Runs a peddler stand. On each show it picks a random look and a random item from the peddler
 * data, and prices the item at its price times Premium. OnSell either charges the player's coins,
 * stores the item and hides the offer, or shows a not-enough-money line. A sold offer is cleared,
 * so further OnSell calls do nothing until the next show.
 */
using GARMERO.GameProgress;
using GARMERO.Item;
using TMPro;
using UnityEngine;

public class Logic_Peddler : Logic
{
    public TMP_Text thingInfo;
    public TMP_Text price;
    public TMP_Text dialog;
    public SpriteRenderer sellThingShow;
    public SpriteRenderer manShow;
    public Animator animator;
    public SoundData SoundSellSuccess;

    private ItemPeddler _peddlerData;
    private ItemData _curentSellThing;
    private int _sellPrice;

    protected override void OnShow()
    {
        base.OnShow();
        _peddlerData = SelfItem as ItemPeddler;
        sellThingShow.enabled = true;
        price.enabled = true;
        thingInfo.enabled = true;
        manShow.sprite = _peddlerData.ManShows[Random.Range(0, _peddlerData.ManShows.Length)];
        _curentSellThing = _peddlerData.SellThings[Random.Range(0, _peddlerData.SellThings.Length)];
        // The cast truncates. For example, a price of 15 with Premium 1.5 gives 22.5, which sells
        // for 22.
        _sellPrice = (int)(_curentSellThing.GetPrice() * _peddlerData.Premium);
        price.text = $"${_sellPrice}";
        thingInfo.text = _curentSellThing.ItemName ?? "";
        sellThingShow.sprite = _curentSellThing.ItemSprite;
    }

    public void OnSell()
    {
        if (_curentSellThing == null)
        {
            return;
        }

        // A failed check returns before anything changes, so the offer stays up and can be tried
        // again.
        if (RoleData.Player.GetCoinData().Value < _sellPrice)
        {
            dialog.text = _peddlerData.NotEnoughMoneyDialog[Random.Range(0, _peddlerData.NotEnoughMoneyDialog.Length)];
            animator.Play("notenoughmoneydialog");
            return;
        }

        RoleData.Player.GetCoinData().Value -= _sellPrice;
        RoleData.Player.AddStoragesItem(_curentSellThing.CreateActiveItemData());
        _curentSellThing = null;
        sellThingShow.enabled = false;
        price.enabled = false;
        thingInfo.enabled = false;
        dialog.text = _peddlerData.ShopSuccussDialog[Random.Range(0, _peddlerData.ShopSuccussDialog.Length)];
        animator.Play("shopsuccess");
        SoundSellSuccess?.PlaySound();
    }
}
