namespace GARMERO.GameProgress
{
    public enum BuffAddType
    {
        /// <summary>
        /// 不可重复添加
        /// </summary>
        OnlyOne,
        /// <summary>
        /// 可以重复添加
        /// </summary>
        Overflying,
        /// <summary>
        /// 第二次添加刷新
        /// </summary>
        Refresh
    }
}
