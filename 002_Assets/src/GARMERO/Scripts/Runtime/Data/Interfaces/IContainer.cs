using System;

namespace GARMERO.Data
{
    public interface IContainerItem
    {
        bool IsEmpty();
    }

    public interface IContainer<T>
    {
        /// <summary>
        /// 判断是否包含
        /// </summary>
        bool Contains(T item);

        /// <summary>
        /// 放入容器
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool AddItem(T item);

        bool AddItem(T item, int index);

        /// <summary>
        /// 移除物品
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool RemovedItem(T item);

        /// <summary>
        /// 移除指定的物品
        /// </summary>
        /// <param name="index"></param>
        /// <param name="removeitem"></param>
        /// <returns></returns>
        bool RemovedItemAt(int index, out T removeitem);

        /// <summary>
        /// 获得物品的索引
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        int GetIndex(T item);

        /// <summary>
        /// 获得指定索引的物品
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        T GetItem(int index);

        T FindByRule(Func<T, bool> rule);

        bool IsEmpty();

        void Clear();

        T[] GetAllItem(Func<T, bool> rule);

        event Action<T> OnChange;
    }
}
