using System;

namespace GARMERO.Item
{
    public interface IBag<Result, In>:IInterface
    {
        int GetBagCount();
        
        /// <summary>
        /// 背包是否拥有该类东西
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool Contains(In item);
        
        /// <summary>
        /// 设置背包内装备
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        bool SetItem(int index, In item);

        /// <summary>
        /// 增加装备
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool AppendItem(In item);

        /// <summary>
        /// 通过索引移除装备
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        Result RemoveByIndex(int index);

        /// <summary>
        /// 通过物体移除装备
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool RemoveByItem(In item);

        bool IsEqmpty();

        bool IsFull();
        
        Result GetItemByIndex(int index);

        int GetIndexByRule(Func<In, bool> findRule);
        
        Result[] GetAllItem(); 

        void ClearAll();
    }
}
