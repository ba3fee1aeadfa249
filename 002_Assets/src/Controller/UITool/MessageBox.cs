/*
 * Static shortcuts that open the message box or tips UI through the UIManager singleton with the
 * given data.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GARMERO.UI;

public class MessageBox
{
    public static void ShowMessageBox(UIActiveData uiActiveData)
    {
        UIManager.Instance.OpenUI(UIType.MessageBox,uiActiveData);
    }

    public static void ShowTips(UIActiveData uiActiveData)
    {
        UIManager.Instance.OpenUI(UIType.Tips,uiActiveData);
    }

}
