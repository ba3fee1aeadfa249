/*
 * Armor logic that implements IArmor with every lifecycle hook empty, so it adds no behavior.
 */
using UnityEngine;

public class Logic_IronHat_Armor : Logic, IArmor
{
    protected override void OnInit()
    {
     
    }
    protected override void OnShow()
    {
    
    }
    protected override void OnHide()
    {
  
    }

    protected override void OnPause()
    {

    }

    protected override void OnResume()
    {

    }
}
