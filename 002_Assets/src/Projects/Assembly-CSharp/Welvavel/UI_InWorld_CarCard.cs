/*
 * Shows a car card's sprite, text and price in the world. Separate BindData overloads supply the
 * card data, an IntegerVariable to credit, and the RoleData that holds storage. Sell adds the
 * price to that variable, removes this object's item from storage and plays a sound. All three
 * bindings must therefore be made before Sell is called.
 */
using GARMERO;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public struct CarCardData
{
    public Sprite Sprite;
    public string Info;
    public int Price;
    public CarCardData(Sprite sprite, string info, int price)
    {
        Sprite = sprite;
        Info = info;
        Price = price;
    }
}
public class UI_InWorld_CarCard : Logic , IUIBindData<CarCardData>,IUIBindData<IntegerVariable>,IUIBindData<RoleData>
{
    public SpriteRenderer ContentShow; 
    public TMP_Text Text;
    public TMP_Text Price;
    private IntegerVariable _changeData;
    public void BindData(CarCardData data)
    {
        ContentShow.sprite = data.Sprite;
        Text.text = data.Info;
        // Example: a Price of 250 displays "$:250".
        Price.text = $"$:{data.Price}";
        _carCardData = data;
    }
    public void Sell()
    {
        _changeData.Value += _carCardData.Price;
        _roleData.RemoveStoragesItem(gameObject.GetActiveItemData());
        SellSound.PlaySound();
    } 
    private CarCardData _carCardData;
    public SoundData SellSound;

    public void BindData(IntegerVariable data)
    {
        _changeData = data;
    }

    private RoleData _roleData;
    public void BindData(RoleData data)
    {
        _roleData = data;
    }
}
