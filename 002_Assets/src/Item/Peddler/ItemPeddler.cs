/*
 * Item asset for a peddler: the goods for sale, portrait sprites, a price value and dialog lines
 * for a successful purchase and for too little money.
 */
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(
    fileName = "ItemData",
    menuName = "GameMain/Item/ItemPeddler",
    order = 1
)]
public class ItemPeddler : ItemData
{
    public ItemData[] SellThings;

    public Sprite[] ManShows;

    public float Premium; //物品降价

    public string[] ShopSuccussDialog;

    public string[] NotEnoughMoneyDialog;
}
