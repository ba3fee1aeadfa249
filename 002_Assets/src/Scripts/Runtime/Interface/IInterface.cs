/// <summary>
/// Declares no members, so implementing it only adds the type relation.
/// </summary>
public interface IInterface
{
}
