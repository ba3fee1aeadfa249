using UnityEngine;

/// <summary>
/// 装备替换规则，装备逻辑的原因导致这套规则很微妙
/// </summary>
public abstract class UnitEquipmentUnEquipRule:UnitBase {}
