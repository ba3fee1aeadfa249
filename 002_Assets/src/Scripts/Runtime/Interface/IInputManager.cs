/// <summary>
/// Turns player input on or off with a controller state and a level that defaults to 1.
/// </summary>
public interface IInputManager : IInterface
{
    void SetPlayerInputEnable(ControllerState controllerState, int level = 1);
}
