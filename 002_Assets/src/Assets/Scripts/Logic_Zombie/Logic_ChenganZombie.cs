/*
 * On show, runs the base zombie setup and then enables walking movement.
 */
using UnityEngine;


public class Logic_ChenganZombie : Logic_Zombie
{
    protected override void OnShow()
    {
        base.OnShow();
        gameObject.GetInterface<IWalkAble>().EnableMovement();
    }

}
