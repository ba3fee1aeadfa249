/*
 * Adds no members to SettingDataBase; creatable as an ItemSetting asset.
 */
using UnityEngine;

namespace GARMERO.Item
{
    [CreateAssetMenu(fileName = "ItemSetting", menuName = "WG/Setting/ItemSetting")]
    public class ControllerSettingData : SettingDataBase
    {

    }
}
