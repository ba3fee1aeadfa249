/// <summary>
/// Strips zero-width space characters from a string, then trims surrounding whitespace.
/// </summary>
public static class NetWorkStringUtility
{
    public static string TrimBanned(this string data)
    {
        return data.Replace("\u200B", "").Trim();
    }
}
