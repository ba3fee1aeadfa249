/*
 * Combines camp and target interfaces with an attack cooldown query that returns a float.
 */
namespace GARMERO.Combat
{
    public interface ICombat : ICampType, IInterface, IHaveTarget
    {
        float AttackCd();
    }
    
}
