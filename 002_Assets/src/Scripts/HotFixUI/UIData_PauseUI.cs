/*
 * UI data asset type for the pause UI, with no fields of its own.
 */
using GARMERO.UI;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "UIData_PauseUI", menuName = "GARMEROFrame/UI/UIData_PauseUI", order = 1)]
public class UIData_PauseUI:UIData
{
   
}
