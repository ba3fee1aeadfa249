/// <summary>
/// Shows or hides a shadow with one boolean switch.
/// </summary>
internal interface IShadow
{
    void ShowShadow(bool isShow);
}
