/// <summary>
/// Rush contract: begin a rush and report success, end it, ask whether one is running, and enable
/// or disable.
/// </summary>
internal interface IRushAble
{
    bool BeginRush();

    void RushOver();

    bool IsRushing();

    void SetEnbale(bool enable);
}
