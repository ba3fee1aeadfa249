/*
 * Abstract asset type; each subclass supplies one awaitable Load step.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;

/// <summary>
/// 关卡加载指令:关卡进入前、加载完成后、退出时按顺序执行
/// </summary>
public abstract class LevelLoadOrderData : ScriptDataBase
{
    public abstract UniTask Load();
}
