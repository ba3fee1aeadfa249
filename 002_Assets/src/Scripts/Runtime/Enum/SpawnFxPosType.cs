/// <summary>
/// Chooses where an effect spawns: at the aim target or at the shoot point.
/// </summary>
public enum SpawnFxPosType
{
    AimTarget,
    ShootPoint
}
