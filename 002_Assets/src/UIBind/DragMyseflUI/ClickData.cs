/*
 * Asset-menu data asset holding three depth values, one each for the press, cancel and drag states
 * of a click.
 */
using GARMERO.GameProgress;
using GARMERO.Item.DragSystem;
using UnityEngine;

namespace GARMERO.Item.DragSystem
{
    [CreateAssetMenu(fileName = "ClickData", menuName = "GARMEROFrame/DragSystem/ClickData", order = 1)]
    public class ClickData : ScriptDataBase
    {
        public readonly float Press_Z;
        public readonly float Cancle_Z;
        public readonly float Drage_Z;
    }

}
