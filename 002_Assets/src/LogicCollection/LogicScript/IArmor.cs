/// <summary>
/// 铠甲：被攻击命中时可以反弹近战攻击、挡住子弹
/// </summary>
public interface IArmor
{
}
