/// <summary>
/// Lets an object return itself to its pool.
/// </summary>
public interface ILinkToPool
{
    void BackToPool();
}
