using UnityEngine;

/// <summary>
/// 声音广播：SoundManager 播放带发声者的声音时发布，能听见的单位（IListenAble）把发声者当作目标
/// </summary>
public struct OnListenEvent
{
    /// <summary>
    /// 发出声音的物体
    /// </summary>
    public GameObject Speaker;

    /// <summary>
    /// 声音的来源类型
    /// </summary>
    public SoundSourceType SourceType;

    /// <summary>
    /// 传到听者处的音量（已按距离衰减）
    /// </summary>
    public float Volume;

    public OnListenEvent(GameObject speaker, SoundSourceType sourceType, float volume)
    {
        Speaker = speaker;
        SourceType = sourceType;
        Volume = volume;
    }
}
