/*
 * Asset-menu data asset holding three read-only float settings, Press_Z, Cancle_Z and Drage_Z, for
 * the GameMain/ClickData menu.
 */
using GARMERO.GameProgress;
using UnityEngine;

namespace BelmeLix.Item.DragSystem
{
    [CreateAssetMenu(menuName = "GameMain/ClickData",order =1,fileName ="ClickData")]
    public class ClickData : ScriptDataBase
    {
        public readonly float Press_Z;
        public readonly float Cancle_Z;
        public readonly float Drage_Z;
        
    }
}
