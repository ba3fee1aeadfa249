/*
 * Asset holding a minimum and maximum entity scale, 0.6 and 1 by default, with no logic.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(
    fileName = "EntityScaleDelta_D",
    menuName = "GameMain/UnitData/EntityScaleDelta_D",
    order = 1
)]
public class EntityScaleDelta_D : ScriptDataBase
{
    public float MinScale = 0.6f;
    public float MaxScale = 1;
}
