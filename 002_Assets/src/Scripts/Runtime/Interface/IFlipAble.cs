/// <summary>
/// Extends facing with a flip value, switches to turn flip judging on and off, and a negation
/// query.
/// </summary>
public interface IFlipAble : IFaceAble
{
    int GetFlipValue();
    
    void OpenJudgeFlip();
    
    void CloseJudgeFlip();
    
    bool IsNegation();
}
