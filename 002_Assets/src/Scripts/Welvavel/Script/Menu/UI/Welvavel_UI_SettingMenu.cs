/*
 * Subclasses the base setting menu without adding or changing any behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Welvavel_UI_SettingMenu : UI_SettingMenu
{
  
}
