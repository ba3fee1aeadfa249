/*
 * An editor-creatable asset that holds the effects, sounds, buffs, animation names, camera shakes
 * and lag settings for when a unit is hit or dies, plus a sound for target changes.
 */
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;
[CreateAssetMenu(fileName = "CombatFxSoundData", menuName = "GameMain/UnitData/CombatFxSoundData", order = 1)]
public class CombatFxSoundData : ScriptDataBase
{
    public FxData[] OnGettAttackFx;
    public FxData[] OnDieFx;
    public SoundData[] OnGetAttackSound;
    public SoundData[] OnDieSound;
    public BuffData[] OnGetAttackBuff;
    public BuffData[] OnDieBuff;
    
    public SoundData[] OnChangeAimSound;
    public string OnGetAttackAnimation;
    public string OnDieAnimation;
    public ComboManager.LagType OnGetAttackLagType;
    public ComboManager.LagType OnDieLagType;
    public CameraShakeData OnGetAttackShakeData;
    public CameraShakeData OnDieShakeData;
    public int GetAttackLagPermission=1;
    public int DieLagPermission=1;
    /// <summary>
    /// When true, each death adds to the combo count.
    /// </summary>
    public bool IsCombo = true;
}
