/// <summary>
/// Resets an object's state through a single ResetState call.
/// </summary>
public interface IResetState
{
    void ResetState();
}
