/*
 * Logic subclass with no members, so it behaves exactly like its base.
 */
using DG.Tweening;
using GARMERO.Combat;
using UnityEngine;

public class Logic_Lajiao : Logic
{
   
}
