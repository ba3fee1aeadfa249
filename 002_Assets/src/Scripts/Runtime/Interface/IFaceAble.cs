/// <summary>
/// Facing contract: read the facing as an int and set it from a float.
/// </summary>
public interface IFaceAble : IInterface
{
    int GetFace();
    
    void SetFace(float getface);
}
