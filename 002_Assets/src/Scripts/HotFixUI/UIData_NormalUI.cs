/*
 * UI data asset type for ordinary UI, adding no fields of its own.
 */
using GARMERO.UI;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "UIData_NormalUI", menuName = "GARMEROFrame/UI/UIData_NormalUI", order = 1)]
public class UIData_NormalUI:UIData
{
  
   
}
