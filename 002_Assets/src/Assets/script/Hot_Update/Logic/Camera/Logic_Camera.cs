/*
 * Drives the gameplay camera. When shown, it places the camera from CameraData and spawns a pooled
 * box collider as the Cinemachine confiner's bounding volume. Each frame it eases the confiner
 * damping toward zero and the orthographic size toward a target view; unless
 * CameraData.IsActiveRange is set, it also eases the box height to match that view. AddView,
 * FocosArea and ClearFocos only change targets or swap the active box, and Update does the
 * smoothing. After a manual brain update, OnCameraUpdate fires and a trigger at the camera hides
 * and re-shows shelter objects, while shakes weaken with the source's horizontal distance from the
 * player.
 */
using System;
using FishNet.Object.Synchronizing;
using GARMERO.Combat;
using Cinemachine;
using Sirenix.OdinInspector;
using UnityEngine;
using VContainer;
using GARMERO;

[DisallowMultipleComponent]
public class Logic_Camera : LogicSingleton<Logic_Camera>, ICamera
{
    [SerializeField]
    public LogicCameraData CameraData;
    [SerializeField]
    CameraShakeData[] shakeDatas;
    public CinemachineVirtualCamera CinemachineVirtualCamera { get; private set; }
    public CinemachineBrain CinemachineBrain { get; private set; }
    private CinemachineConfiner CinemachineConfiner;
    public Camera Camera;
    private BoxCollider _cameraRange;

    public TriggerData TriggerData;
    private ITriggerObj _triggerObj;

    /// <summary>
    /// World Y of the spawned range box when shown; the base that the box height grows from as the
    /// view widens.
    /// </summary>
    private float _defaultCameraRangeHeight;
    private float _appendCameraRangeHeight;
    /// <summary>
    /// Extra ortho size set by FocosArea so a focus box's width fits the screen; zeroed by
    /// ClearFocos and on show.
    /// </summary>
    [SerializeField]
    private float _focosView;
    /// <summary>
    /// Running total of every AddView call.
    /// </summary>
    [SerializeField]
    private float _appendView;
    private float _defaultOrthoSize;

    
    [Inject]
    private WelvavelRogueData _rogueData;
    public event Action OnCameraUpdate;

     
    
    /// <summary>
    /// Target ortho size: default 5, append 2, focus 1 and MaxAppendOrthoSize 4 give Clamp(8, 5, 9)
    /// = 8, which is then multiplied by the rogue value for RogueType.视野增加.
    /// </summary>
    private float GetResultCameraView()
    {
        return Mathf.Clamp(_defaultOrthoSize + _appendView + _focosView, _defaultOrthoSize, _defaultOrthoSize + CameraData.MaxAppendOrthoSize)*_rogueData.GetRogueData(RogueType.视野增加).GetResultValue();
    }

    /// <summary>
    /// The box rises by as much as the view exceeds the default: default height 10, view 8 and
    /// default size 5 give 13.
    /// </summary>
    private float GetResultCameraRangeHeight()
    {
        return _defaultCameraRangeHeight + GetResultCameraView() - _defaultOrthoSize;
    }
    protected override void OnInit()
    {
        Camera = GetComponent<Camera>();
        CinemachineVirtualCamera = GetComponent<CinemachineVirtualCamera>();
        CinemachineBrain = GetComponent<CinemachineBrain>();
        CinemachineConfiner = gameObject.GetComponent_C<CinemachineConfiner>();
    }

    /// <summary>
    /// Resets both view extras so a re-shown camera starts from the default view.
    /// </summary>
    protected override void OnShow()
    {
        Debug_M.Log("Logic_Camera show");
        _cameraRange=GameEntry.ObjectPoolManager.SpawnObject(CameraData.CameraRangePrefab).GetComponent<BoxCollider>();
        _cameraRange.center = CameraData.RangeCenter;
        _cameraRange.size = CameraData.RangeSize;
        transform.position = CameraData.CameraSpawnPos;
        transform.eulerAngles = CameraData.CameraSpawnEuler;
        CinemachineConfiner.m_BoundingVolume =_cameraRange;
        _defaultCameraRangeHeight=_cameraRange.transform.position.y;
        _defaultOrthoSize= CameraData.OrthoSize;
        _appendView = 0;
        _focosView = 0;
        // Radius-1 trigger on the Shelter layer; Update moves and aims it every frame, so OnShow
        // must have run before the first Update.
        _triggerObj=TriggerData.CreateTrigger(transform.position, 1, (LayerMask)Global.LayerMask.Shelter, null, "FindShelterTrigger");
        _triggerObj.SubTriggerCallBack(FindShelter);
        _triggerObj.SubExitTriggerCallBack(ExitShelter);
    }

    /// <summary>
    /// Returns the range box to the pool and drops the reference, so the next OnShow spawns a fresh
    /// one.
    /// </summary>
    protected override void OnHide()
    {
      
        if (_cameraRange != null)
        {
            GameEntry.ObjectPoolManager.BackToPool(_cameraRange.gameObject);
            _cameraRange = null;
        }
    }


    /// <summary>
    /// Shelters entering the trigger are hidden and shown again when they leave it.
    /// </summary>
    private void FindShelter(GameObject trigger)
    {
        if (trigger.TryGetInterface(out IShelter shelter))
        {
            shelter.Hide();
        }
        
    }
    private void ExitShelter(GameObject exitTrigger)
    {
        if (exitTrigger.TryGetInterface(out IShelter shelter))
        {
            shelter.Show();
        }
    }
 
    /// <summary>
    /// Keeps the trigger at the camera's position and points it toward the player.
    /// </summary>
    private void TriggerFollowCamera()
    {
        Vector3 direction = Logic_Player.GO.transform.position - transform.position;
        if (_triggerObj!=null)
        {
            _triggerObj.GetGameObject().transform.position=transform.position;
            _triggerObj.SetDirection( direction);
        }
        
    }

    /// <summary>
    /// A null target clears the follow target instead of reading a transform from it.
    /// </summary>
    public void SetFollow(GameObject target)
    {
        if (target == null)
        {
            CinemachineVirtualCamera.Follow = null;
            return;
        }
        CinemachineVirtualCamera.Follow = target.transform;
    }

    /// <summary>
    /// Deltas accumulate; GetResultCameraView clamps the total.
    /// </summary>
    public void AddView(float view)
    {
        _appendView += view;
    }

    /// <summary>
    /// Uses the target view, not the current eased lens size: view 5 at aspect 16/9 gives about
    /// 17.78 by 10.
    /// </summary>
    public Vector2 GetCameraViewSize()
    {
        var resultView = GetResultCameraView();
        return new Vector2(2 * resultView * Camera.main.aspect, 2 * resultView);
    }

    /// <summary>
    /// A numberOfShakes of 0, or a null for any other override, falls back to the matching
    /// shakeData value.
    /// </summary>
    public void ShakeCamera_ChangeValue(CameraShakeData shakeData, int numberOfShakes = 0,
        Vector3? positionOffset = null, Vector3? rotateAmount = null,
        float? distance = null, float? speed = null, Vector3? shakerPosition = null)
    {
        if (shakeData==null)
        {
            Debug_M.Log("没有:shakeData");
            return;
        }
        var numberOfShakes_ = numberOfShakes == 0 ? shakeData.NumberOfShakes : numberOfShakes;
        var positionOffset_ = positionOffset != null ? positionOffset.Value : shakeData.ShakeAmount;
        var rotateAmount_ = rotateAmount != null ? rotateAmount.Value : shakeData.RotationAmount;
        var distance_ = distance != null ? distance.Value : shakeData.Distance;
        var speed_ = speed != null ? speed.Value : shakeData.Speed;
        if (shakerPosition == null)
        {
            shakerPosition = Logic_Player.GO.transform.position;
        }
        // Only the horizontal gap counts: MaxShakeDistance 10 and gap 4 give 0.6 ×
        // shakeData.Distance; a gap of 10 or more gives 0; with no shakerPosition the gap is 0, so
        // the full distance applies.
        var distence = Mathf.Abs(Logic_Player.GO.transform.position.x - shakerPosition.Value.x);
        distance_ = Mathf.Clamp(1 - (distence / CameraData.MaxShakeDistance), 0, 1) * shakeData.Distance;
        CameraShake.ShakeAll(shakeData.ShakeType, numberOfShakes_, positionOffset_, rotateAmount_, distance_, speed_, shakeData.Decay, shakeData.UiShakeModifier, shakeData.MultiplyByTimeScale);
    }

    /// <summary>
    /// Same distance falloff as above, with every other value taken from shakeData.
    /// </summary>
    public void ShakeCamera(CameraShakeData shakeData, Vector3? shakerPosition = null)
    {
        if (shakeData==null)
        {
            return;
        }
        if (shakerPosition == null)
        {
            shakerPosition = Logic_Player.GO.transform.position;
        }
        var distence = Mathf.Abs(Logic_Player.GO.transform.position.x - shakerPosition.Value.x);
        var distance_ = Mathf.Clamp(1 - (distence / CameraData.MaxShakeDistance), 0, 1) * shakeData.Distance;
        CameraShake.ShakeAll(shakeData.ShakeType, shakeData.NumberOfShakes, shakeData.ShakeAmount, shakeData.RotationAmount, distance_, shakeData.Speed, shakeData.Decay, shakeData.UiShakeModifier, shakeData.MultiplyByTimeScale);
    }
    private void Update()
    {
        //相机速度
        var _speed = CameraData.FocosSpeed * Time.deltaTime;
        // Confiner damping set by FocosArea or ClearFocos decays toward 0 here, so a switched box
        // is eased into and then followed tightly.
        CinemachineConfiner.m_Damping = Mathf.Lerp(CinemachineConfiner.m_Damping, 0, _speed);
        // Lerp alone never reaches its target, so values within 0.01 snap to it.
        if (MyTools.GetAbs(CinemachineConfiner.m_Damping) < 0.01f)
        {
            CinemachineConfiner.m_Damping = 0;
        }
        CinemachineVirtualCamera.m_Lens.OrthographicSize =Mathf.Lerp(CinemachineVirtualCamera.m_Lens.OrthographicSize, GetResultCameraView(), _speed);
        if (MyTools.GetAbs(CinemachineVirtualCamera.m_Lens.OrthographicSize - GetResultCameraView()) < 0.01f)
        {
            CinemachineVirtualCamera.m_Lens.OrthographicSize = GetResultCameraView();
        }

        // The box height follows the view only while IsActiveRange is false.
        if (!CameraData.IsActiveRange)
        {
            //范围高度
            var _rangePos = CinemachineConfiner.m_BoundingVolume.transform.position;
            CinemachineConfiner.m_BoundingVolume.transform.position =new Vector3(_rangePos.x, Mathf.Lerp(_rangePos.y, GetResultCameraRangeHeight(), _speed), _rangePos.z);
        }

        // The brain updates here, after lens and confiner changes, so listeners and the trigger
        // see this frame's camera position.
        ManulUpdate();
        OnCameraUpdate?.Invoke();
        TriggerFollowCamera();
        _triggerObj.GetGameObject().transform.LookAt(Logic_Player.GO.transform.position);
    }

    /// <summary>
    /// Edits newRange in place, keeping only its own X width and X position and copying height,
    /// depth, Y/Z, scale and center Y/Z from the default box. Damping is 0.15/smooth, so 0.15 gives
    /// 1 and 0.3 gives 0.5. Focus view: a width of 32 at aspect 16/9 needs size 9, which with
    /// default 5 makes _focosView 4, still bounded by MaxAppendOrthoSize.
    /// </summary>
    public void FocosArea(BoxCollider newRange,float smooth = 0.15f)
    {
        Vector3 newSize = new Vector3(newRange.size.x, _cameraRange.size.y, _cameraRange.size.z);
        newRange.size = newSize;
        newRange.transform.position =
            new Vector3(newRange.transform.position.x, _cameraRange.transform.position.y, _cameraRange.transform.position.z);
        newRange.transform.localScale = _cameraRange.transform.localScale;
        newRange.center =
            new Vector3(0, _cameraRange.center.y, _cameraRange.center.z);
        
        
        CinemachineConfiner.m_BoundingVolume = newRange;
        CinemachineConfiner.m_Damping = 0.15f/ smooth;
        _focosView = newRange.size.x/2/Camera.main.aspect- _defaultOrthoSize;
    }

    /// <summary>
    /// Switches back to the default box with the same damping rule and removes the focus extra.
    /// </summary>
    public void ClearFocos( float smooth = 0.15f)
    {
        CinemachineConfiner.m_BoundingVolume = _cameraRange;
        CinemachineConfiner.m_Damping = 0.15f/ smooth;
        _focosView = 0;
    }
    public void ManulUpdate()
    {
        CinemachineBrain.ManualUpdate();
    }
}
