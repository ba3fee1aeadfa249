/*
 * Declares a subclass of UI_InWorld_ClickAble that adds nothing to it.
 */
using GARMERO.Data;
using GARMERO.Item;
using GARMERO.Item.DragSystem;
using UnityEngine;

public class UI_InWorld_Welvavel_ClickAble : UI_InWorld_ClickAble
{
}
