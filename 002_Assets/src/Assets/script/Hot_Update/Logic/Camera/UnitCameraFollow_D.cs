/*
 * Holds camera-follow tuning as a ScriptableObject asset created from the GARMEROFrame menu, with
 * no logic of its own; the Range attributes only limit what the Inspector sliders accept.
 */
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 相机跟随数据：UnitCameraFollow_U 每帧把这些值抄到 CinemachineFramingTransposer 上。
/// m_ 开头的字段与 CinemachineFramingTransposer 同名同义，默认值也相同。
/// </summary>
[CreateAssetMenu(fileName = "UnitCameraFollow_D", menuName = "GARMEROFrame/EntityData/Camera/UnitCameraFollow_D", order = 1)]
public class UnitCameraFollow_D : ScriptDataBase
{
    /// <summary>
    /// 跟随点偏移，x 按玩家朝向取正负
    /// </summary>
    public Vector3 m_TrackedObjectOffset;

    /// <summary>
    /// 转向时偏移 x 的平滑：每帧保留当前值的比例，0 立即转过去，越接近 1 越慢
    /// </summary>
    [Range(0f, 1f)]
    public float TurnSmooth = 0.9f;

    [Range(0f, 1f)]
    public float m_LookaheadTime;
    [Range(0f, 30f)]
    public float m_LookaheadSmoothing;
    public bool m_LookaheadIgnoreY;

    /// <summary>
    /// Per-axis damping in the range 0 to 20; all three default to 1.
    /// </summary>
    [Range(0f, 20f)]
    public float m_XDamping = 1f;
    [Range(0f, 20f)]
    public float m_YDamping = 1f;
    [Range(0f, 20f)]
    public float m_ZDamping = 1f;
    public bool m_TargetMovementOnly = true;

    /// <summary>
    /// Target's screen position as a viewport fraction; 0.5, 0.5 keeps it centred, and the range
    /// allows up to half a screen outside.
    /// </summary>
    [Range(-0.5f, 1.5f)]
    public float m_ScreenX = 0.5f;
    [Range(-0.5f, 1.5f)]
    public float m_ScreenY = 0.5f;
    public float m_CameraDistance = 10f;

    /// <summary>
    /// Dead zone sizes start at 0, so by default there is no dead zone.
    /// </summary>
    [Range(0f, 2f)]
    public float m_DeadZoneWidth;
    [Range(0f, 2f)]
    public float m_DeadZoneHeight;
    public float m_DeadZoneDepth;

    public bool m_UnlimitedSoftZone;
    [Range(0f, 2f)]
    public float m_SoftZoneWidth = 0.8f;
    [Range(0f, 2f)]
    public float m_SoftZoneHeight = 0.8f;
    [Range(-0.5f, 0.5f)]
    public float m_BiasX;
    [Range(-0.5f, 0.5f)]
    public float m_BiasY;
}
