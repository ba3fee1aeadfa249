/*
 * Data asset that builds description data for an item. Title and description come from the item's
 * data, or placeholder text when no data is given. Contents holds the word text for
 * ItemType.Weapon. Subclasses can override the method.
 */
using System.Text;
using UnityEngine;

namespace BelmeLix.Item.DragSystem
{
    [CreateAssetMenu(menuName = "GameMain/ItemData/ShowDescribeData", order = 1, fileName = "ShowDescribeData")]
    public class ShowDescribeData : ScriptDataBase
    {
        public virtual DescribeData? GetDescribeData(GameObject needer, ActiveItemData activeItemData)
        {
            // The shared builder is cleared so earlier text is not carried over, and a null word
            // becomes an empty string.
            GameStringBuilder.Clear();
            GameStringBuilder.Append(WordChangeData.GetString(ItemType.Weapon)??"");

            return new DescribeData()
            {
                Title = activeItemData == null ? "空物体" : activeItemData.ItemData.ItemName,
                Describe = activeItemData == null ? "空物体" : activeItemData.ItemData.Information,
                Contents = GameStringBuilder.ToString(),
            };
        }
    }
}
