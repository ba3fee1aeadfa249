/*
 * Designer asset that wraps a single TriggerData reference used for hiding and showing, and is
 * created from the GARMEROFrame/UnitData/UnitActiveShowHide menu.
 */
using GARMERO.GameProgress;
using UnityEngine;


[CreateAssetMenu(fileName = "UnitActiveShowHideData", menuName = "GARMEROFrame/UnitData/UnitActiveShowHide/UnitActiveShowHideData", order = 1)]
public class UnitActiveShowHideData : ScriptDataBase
{
    
   

    /// <summary>
    /// 隐藏显示
    /// </summary>
    public TriggerData HideShowTrigger ;
}
