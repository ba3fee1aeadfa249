/// <summary>
/// Two-state marker telling whether something is free or in use.
/// </summary>
public enum UsingState
{
    Free,
    Using
}
