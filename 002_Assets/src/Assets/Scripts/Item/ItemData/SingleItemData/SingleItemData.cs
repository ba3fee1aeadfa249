/*
 * Item with a dedicated logic script. FindDeleteCreateGo destroys the first active instance of the
 * type named by LogicScripName. It then spawns a replacement through ItemData's CreateLogicGo at
 * that instance's position, or at the origin when no instance exists.
 */
using UnityEngine;

namespace GARMERO.Item
{
    /// <summary>
    /// 拥有专门的Logic的物品数据
    /// </summary>
    [CreateAssetMenu(fileName = "SingleItemData", menuName = "GARMEROFrame/Item/SingleItemData", order = 1)]
    public  abstract class SingleItemData:ItemData
    {
        public  string LogicScripName;
        /// <summary>
        /// 会删除存在的对象
        /// </summary>
        /// <returns></returns>
        public virtual GameObject FindDeleteCreateGo()
        {
            Vector3  position = Vector3.zero;
             // Inactive objects are skipped, and sorting by instance ID fixes which instance is
             // found first.
             var findObject =Object.FindObjectsByType( System.Type.GetType(LogicScripName),FindObjectsInactive.Exclude, FindObjectsSortMode.InstanceID);
             foreach (var item in findObject)
             {
                 if (item!=null)
                 {
                     var behaviour = item as MonoBehaviour;
                     position = behaviour.transform.position;
                     Object.Destroy(behaviour.gameObject);
                     break;
                 }
             }
            return base.CreateLogicGo(position);
        }
    }
}
