/*
 * One StringBuilder shared by all callers, so each build must Clear, Append and ToString before
 * another caller starts.
 */
using System.Text;

/// <summary>
/// 共用的StringBuilder：Clear后Append拼接短文本，再ToString取出
/// </summary>
public static class GameStringBuilder
{
    private static readonly StringBuilder _builder = new StringBuilder();

    public static StringBuilder Clear() => _builder.Clear();

    public static StringBuilder Append(string value) => _builder.Append(value);

    public static new string ToString() => _builder.ToString();
}
