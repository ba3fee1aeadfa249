using GARMERO.Data;

public interface IHealth
{
    // 最大的生命值
    int MaxHealth { get; set; }
    
    // 当前生命值
    IntegerVariable CurrentHealth { get; set; }

    /// <summary>
    /// 施加伤害差值
    /// </summary>
    /// <param name="dealta"></param>
    void DoDelta(DamageInfo dealta);

    bool IsHealthEmpty();
    bool IsFullHealth();

    /// <summary>
    /// The argument is optional and nullable, so ResetHealth() passes null.
    /// </summary>
    void ResetHealth(int? maxHealth = null);
}
