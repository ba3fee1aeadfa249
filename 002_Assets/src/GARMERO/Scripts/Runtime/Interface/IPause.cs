namespace GARMERO
{
    /// <summary>
    /// 暂停的原逻辑 游戏暂停直接改变time scale
    /// </summary>
    public interface IPauseAble
    {
        /// <summary>
        /// 暂停
        /// </summary>
        void Pause();
    
        void Resume();
    }
}
