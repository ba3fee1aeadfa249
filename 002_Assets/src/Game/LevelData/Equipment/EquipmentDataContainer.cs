/*
 * Declares an editor-creatable asset that is a LogicDataContainer of UnitEquipMent_D, adding no
 * members of its own.
 */
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(
    fileName = "Fx",
    menuName = "GameMain/Logic/EquipmentDataContainer",
    order = 1
)]
/// <summary>
/// 装备按照类型绑定逻辑配置
/// </summary>
public class EquipmentDataContainer : LogicDataContainer<UnitEquipMent_D> { }
