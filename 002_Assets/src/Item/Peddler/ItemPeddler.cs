using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(
    fileName = "ItemData",
    menuName = "GameMain/Item/ItemPeddler",
    order = 1
)]
public class ItemPeddler : ItemData
{
    public readonly ItemData[] SellThings;

    public readonly Sprite[] ManShows;

    public readonly float Premium; //物品降价

    public readonly string[] ShopSuccussDialog;

    public readonly string[] NotEnoughMoneyDialog;
}
