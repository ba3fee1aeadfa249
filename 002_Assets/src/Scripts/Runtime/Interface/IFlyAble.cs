/// <summary>
/// Movement capability extended with a Fly action.
/// </summary>
public interface IFlyAble : IMovement
{
    void Fly();
}
