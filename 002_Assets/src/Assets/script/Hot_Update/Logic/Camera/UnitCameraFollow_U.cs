/*
 * Each frame, until the game is over, points the camera at the player object and copies framing
 * settings from followData onto the virtual camera's framing transposer. The horizontal tracked
 * offset is mirrored toward the side the player faces and eased there over several frames. Show
 * subscribes to the game-over message and Hide disposes that subscription. On game over the camera
 * is detached and Update stops reapplying the follow target.
 */
using System;
using FishNet.Object;
using FishNet.Object.Synchronizing;
using Cinemachine;
using MessagePipe;
using UnityEngine;
using VContainer;

public class UnitCameraFollow_U : UnitBase
{
    Vector2 fluence;
    CinemachineFramingTransposer CinemachineFramingTransposer;
    public UnitCameraFollow_D followData;
    private ICamera _icamera;
    private IWalkAble _IplayerMoveable;
    private IFlipAble _flipAble;
    [Inject]
    private ISubscriber<OnGameOverEvent> _onGameOver;
    private IDisposable _diponGameOver;
    private bool gameOver = false;
    public override void Show()
    {
        _icamera = gameObject.GetInterface<ICamera>();
        // The returned handle is kept so Hide can unsubscribe, and gameOver is reset so that
        // showing the unit again resumes per-frame updates.
        _diponGameOver= _onGameOver.Subscribe(OnGameOver);
        gameOver = false;

    }
    public override void Hide()
    {
        _diponGameOver?.Dispose();
    }

    void OnGameOver(OnGameOverEvent gameOverEvent)
    {
        gameOver = true;
        // The gameOver flag matters as much as detaching the camera, because Update calls
        // SetCameraFollow every frame and would otherwise reattach the player on the next frame.
        _icamera.SetFollow(null);
    }
    
    /// <summary>
    /// Called every frame from Update, so the player interfaces, the camera target and the
    /// transposer are looked up again on each call.
    /// </summary>
    public void SetCameraFollow()
    {
        // With no player instance the method returns early and the interfaces from an earlier call
        // stay in place.
        if (Logic_Player.Instance == null)
        {
            return;
        }
        _IplayerMoveable = Logic_Player.GO.GetInterface<IWalkAble>();
        _flipAble = Logic_Player.GO.GetInterface<IFlipAble>();
        _icamera.SetFollow(Logic_Player.GO);
        CinemachineFramingTransposer =
            Logic_Camera.Instance.CinemachineVirtualCamera
                .GetCinemachineComponent<CinemachineFramingTransposer>();
    }

     

    /// <summary>
    /// nowOffsetX moves 10% of the remaining gap toward aimOffsetX on each Update call, so easing
    /// from 0 toward 2 gives 0.2 and then 0.38.
    /// </summary>
    private float nowOffsetX = 0;
    private float aimOffsetX = 0;

    private void Update()
    {
        if (gameOver)
        {
            return;
        }
        SetCameraFollow();
        if (_IplayerMoveable!=null)
        {
            nowOffsetX = Mathf.Lerp(nowOffsetX, aimOffsetX, 0.1f);
            if (CinemachineFramingTransposer!=null)
            {
                Vector3 offset=followData.m_TrackedObjectOffset;
                // A positive face uses the configured x offset and a negative face uses its
                // mirror. A face of zero leaves the transposer's x offset unchanged. Mathf.Lerp
                // clamps TurnSmooth to 0..1, so 0 snaps straight to the target and 1 keeps the
                // current value. With a target of 2, a current value of -2 and TurnSmooth 0.9, the
                // result is 2 + (-2 - 2) * 0.9 = -1.6. The y and z offsets come straight from
                // followData.
                if (this._flipAble.GetFace() > 0)
                {
                    offset.x = Mathf.Lerp(followData.m_TrackedObjectOffset.x , CinemachineFramingTransposer.m_TrackedObjectOffset.x,followData.TurnSmooth);
                    CinemachineFramingTransposer.m_TrackedObjectOffset = offset;
                }
                else if (_flipAble.GetFace() < 0)
                {
                    offset.x = Mathf.Lerp(-followData.m_TrackedObjectOffset.x , CinemachineFramingTransposer.m_TrackedObjectOffset.x,followData.TurnSmooth);
                    CinemachineFramingTransposer.m_TrackedObjectOffset = offset;
                }

                // These settings are copied every frame, so runtime changes to followData take
                // effect on the next Update.
                CinemachineFramingTransposer.m_LookaheadTime=followData.m_LookaheadTime;
                CinemachineFramingTransposer.m_LookaheadSmoothing=followData.m_LookaheadSmoothing;
                CinemachineFramingTransposer.m_LookaheadIgnoreY=followData.m_LookaheadIgnoreY;
                CinemachineFramingTransposer.m_XDamping=followData.m_XDamping;
                CinemachineFramingTransposer.m_YDamping=followData.m_YDamping;
                CinemachineFramingTransposer.m_ZDamping=followData.m_ZDamping;
                CinemachineFramingTransposer.m_TargetMovementOnly=followData.m_TargetMovementOnly;
                CinemachineFramingTransposer.m_ScreenX=followData.m_ScreenX;
                CinemachineFramingTransposer.m_ScreenY=followData.m_ScreenY;
                CinemachineFramingTransposer.m_CameraDistance=followData.m_CameraDistance;
                CinemachineFramingTransposer.m_DeadZoneWidth=followData.m_DeadZoneWidth;
                CinemachineFramingTransposer.m_DeadZoneHeight=followData.m_DeadZoneHeight;
                CinemachineFramingTransposer.m_DeadZoneDepth=followData.m_DeadZoneDepth;
                CinemachineFramingTransposer.m_UnlimitedSoftZone=followData.m_UnlimitedSoftZone;
                CinemachineFramingTransposer.m_SoftZoneWidth=followData.m_SoftZoneWidth;
                CinemachineFramingTransposer.m_SoftZoneHeight=followData.m_SoftZoneHeight;
                CinemachineFramingTransposer.m_BiasX=followData.m_BiasX;
                CinemachineFramingTransposer.m_BiasY=followData.m_BiasY;

            }
        }
    }
}
