/// <summary>
/// Internal interface adding no members to those of IWalkAble.
/// </summary>
internal interface ISwim : IWalkAble
{
}
