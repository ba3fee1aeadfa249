/*
 * Subclasses the base empty item without adding any behaviour.
 */
using UnityEngine;

public class UI_Welvavel_EmptyItem : UI_EmptyItem
{
}
