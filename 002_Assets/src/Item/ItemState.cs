using UnityEngine;
namespace GARMERO.Item
{
    public partial class GroundItemLogic : GameEntry.GameLogicBase
    {
    }
}
