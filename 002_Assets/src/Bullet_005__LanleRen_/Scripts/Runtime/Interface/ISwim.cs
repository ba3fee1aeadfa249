internal interface ISwim : IWalkAble
{
}
