/*
 * UI data asset that holds the blood sprite object for its UI.
 */
using GARMERO.UI;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "UIData_BloodShow", menuName = "GARMEROFrame/UI/UIData_BloodShow", order = 1)]
public class UIData_BloodShow:UIData
{
     public GameObject BloodSprite;
    

}
