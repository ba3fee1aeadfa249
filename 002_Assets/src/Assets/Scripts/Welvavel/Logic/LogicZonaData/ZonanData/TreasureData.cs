/*
 * Empty ScriptDataBase asset type that Unity's Create asset menu can instantiate.
 */
using GARMERO.GameProgress;
using GARMERO.UI;
using UnityEngine;


[CreateAssetMenu(fileName = "TreasureData", menuName = "GARMEROFrame/Item/Treasure/TreasureData", order = 1)]
public class TreasureData : ScriptDataBase
{
    
}
