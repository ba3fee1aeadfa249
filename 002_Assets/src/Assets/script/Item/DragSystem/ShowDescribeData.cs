/*
 * Builds the text shown for an item held in hand. It returns null when no item data is given;
 * otherwise the item's name becomes the title, its information becomes the description, and the
 * weapon word entry becomes the contents.
 */
using GARMERO.GameProgress;
using UnityEngine;

namespace GARMERO.Item.DragSystem
{
    /// <summary>
    /// 描述显示数据（Desc=Describe）
    /// 物体在手中时的描述
    /// </summary>

    [CreateAssetMenu(fileName = "ShowDescribeData", menuName = "GARMEROFrame/DragSystem/ShowDescribeData", order = 1)]
    public class ShowDescribeData : ScriptDataBase
    {
        public virtual DescribeData? GetDescribeData(GameObject needer, ActiveItemData activeItemData)
        {
            if (activeItemData == null)
                return null;
            // Cleared first so earlier text in the builder is not carried in; a null word entry
            // leaves Contents empty.
            GameStringBuilder.Clear();
            GameStringBuilder.Append(WordChangeData.GetString(ItemType.Weapon) ?? "");
            return new DescribeData
            {
                Title = activeItemData == null ? "空物体" : activeItemData.ItemData.ItemName,
                Describe = activeItemData == null ? "空物体" : activeItemData.ItemData.Information,
                Contents = GameStringBuilder.ToString()
            };
        }

    }
}
