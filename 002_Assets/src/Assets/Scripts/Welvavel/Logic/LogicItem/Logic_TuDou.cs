/*
 * Logic subclass whose OnShow only calls the base behaviour, adding nothing.
 */
using DG.Tweening;
using GARMERO.Combat;
using UnityEngine;

public class Logic_TuDou : Logic
{
    

    protected override void OnShow()
    {
        base.OnShow();
       
    }
}
