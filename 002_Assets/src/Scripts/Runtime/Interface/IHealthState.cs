/// <summary>
/// 角色需要清除血量相关状态
/// </summary>
public interface IHealthState
{
    /// <summary>
    /// Same signature as IResetState.ResetState, so one public method satisfies both interfaces.
    /// </summary>
    void ResetState();
}
