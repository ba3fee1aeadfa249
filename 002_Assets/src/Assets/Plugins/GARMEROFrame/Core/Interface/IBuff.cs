using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.Data;
using UnityEngine;

public interface IBuffManager
{
    /// <summary>
    /// 异步加载Buff(使用的地方同步使用就使用这
    /// </summary>
    /// <param name="buffData">buff数据</param>
    /// <param name="holderData">buff持有数据</param>
    /// <returns></returns>
    int AddBuff(GARMERO.GameProgress.BuffData buffData, HolderData holderData);
    /// <summary>
    /// 异步加载Buff(使用的地方同步使用就使用这
    /// </summary>
    /// <param name="buffName">buff名称</param>
    /// <param name="holderData">buff持有数据</param>
    /// <returns></returns>
    int AddBuff(string buffName, HolderData holderData);
    /// <summary>
    /// buffholder是否存在该buffName
    /// </summary>
    /// <param name="buffholder"></param>
    /// <param name="buffName"></param>
    /// <returns></returns>
    bool HasBuff(GameObject buffholder, string buffName);
    /// <summary>
    /// 从GameObject移除Buff
    /// </summary>
    /// <param name="buffholder"></param>
    /// <param name="buffName"></param>
    void RemoveBuff(GameObject buffholder, string buffName);
    /// <summary>
    /// 按id移除Buff
    /// </summary>
    /// <param name="buffid"></param>
    void RemoveBuffById(int buffid);
    /// <summary>
    /// 按持有者移除全部建立在该对象下的Buff
    /// </summary>
    /// <param name="buffholder"></param>
    void RemoveAllBuffByInstance(GameObject buffholder);
    /// <summary>
    /// 移除所有的Buff
    /// </summary>
    void ClearAllBuff();
}
