/// <summary>
/// Attack that shoots with a charge passed as a float, with a readiness check and a reload.
/// </summary>
public interface IChargeShootAble : IAttackAble
{
    void ChargeShoot(float normalize);

    bool CanShoot();

    void Reload();
}
