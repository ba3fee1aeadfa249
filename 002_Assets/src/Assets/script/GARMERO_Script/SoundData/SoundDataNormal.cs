using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 普通音效数据：按 SoundData 的配置(单个或按权重随机、触发概率、音源类型)播放，没有额外规则
/// </summary>
[CreateAssetMenu(fileName = "SoundDataNormal", menuName = "GARMEROFrame/SoundData/SoundDataNormal", order = 1)]
public class SoundDataNormal : SoundData
{
}
