using UnityEngine;

/// <summary>
/// 佩戴皮肤
/// </summary>
public interface IWearSkin
{
    /// <summary>
    /// Wear and Drop take no wearer, so SetWearer supplies it.
    /// </summary>
    void SetWearer(GameObject equiper);
    void Wear();
    void Drop();
}
