/// <summary>
/// Looks up attack components by type, and interfaces by type and index, where the index defaults
/// to 0.
/// </summary>
public interface IWeaponAble
{
    T[] GetAttack<T>() where T : class, IAttackAble;

    T GetIntefaceByIndex<T>(int index = 0) where T : class, IInterface;
}
