using UnityEngine;
namespace GARMERO.Utility
{
    /// <summary>
    /// 实现接口类
    /// </summary>
    public abstract class ToolBase : GameProgress.ScriptDataBase
    {
        //初始化数据
        public abstract void InitTool();
        //退出游戏
        public abstract void QuitGame();

    }
}
