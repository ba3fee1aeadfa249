/// <summary>
/// Lists the ways a unit moves: walking, flying or swimming.
/// </summary>
public enum MoveType
{
    Walk,
    Fly,
    Swim
}
