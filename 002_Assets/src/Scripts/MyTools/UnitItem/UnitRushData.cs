using GARMERO.Combat;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "UnitRushData", menuName = "GameMain/EntityData/UnitRush/UnitRushData", order = 1)]
public class UnitRushData : ScriptDataBase
{
    /// <summary>
    /// 最大地形高度比例（0-1），用于限制冲刺时的最大地形高度变化，防止翻越高墙等异常情况
    /// 例如设置为0.4表示冲刺时地形高度变化不能超过胶囊体高度的40%
    /// </summary>
    [Range(0f, 1f)]
    public float RushMaxHeightNormalized = 0.4f;

    /// <summary>
    /// 冲刺持续时间（秒），控制冲刺的持续时间
    /// </summary>
    public float RushTime ;
    /// <summary>
    /// 冲刺动画名称，用于播放冲刺时的动画效果
    /// </summary>
    public string rushAnimation = "rush";
    
    /// <summary>
    /// 冲刺速度（单位/秒），控制冲刺移动的速度
    /// </summary>
    public float rushSpeed;
    
    /// <summary>
    /// 冲刺冷却时间（秒），控制冲刺技能的冷却时间
    /// </summary>
    public float rushCd;

    /// <summary>
    /// 冲刺阵营类型，控制冲刺可以影响的阵营目标（如只影响敌方、友方或全部）
    /// </summary>
    public CampType RushCampType;
    
    /// <summary>
    /// 冲刺高度（单位），控制冲刺时的垂直移动高度
    /// </summary>
    public float RushHight ;
}
