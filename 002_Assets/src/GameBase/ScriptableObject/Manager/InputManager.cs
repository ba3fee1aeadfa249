/*
 * Answers the player-input queries the game uses on desktop and mobile: drag deltas, an aim point
 * in world space, and the mouse position local to a UI rect. Build registers the input types with
 * the container. OnEnterScene creates the input wrapper, multi-touch tracker and a priority
 * controller, reads the aim settings and subscribes to game over. The scene-quit, game-over and
 * game-quit handlers disable and dispose the wrapper. SetPlayerInputEnable pushes a state at a
 * priority level and enables or disables the wrapper from the state the controller resolves. On
 * mobile the aim comes from the right joystick or a screen point set by TriggerAim. When neither
 * is active, the last direction is projected from the player. The last aim position is cached as
 * the fallback for every query.
 */
using System;
using UnityEngine;
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Utility;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using VContainer;
using MessagePipe;
using UnityEngine.UI;
using Controller = GARMERO.Utility.Controller<ControllerState>;
using DeviceType = GARMERO.GameProgress.DeviceType;

[CreateAssetMenu(fileName = "InputManager", menuName = "GARMEROFrame/Manager/InputManager", order = 1)]
public class InputManager :ManagerBase<InputManager>, IInputManager
{
    [SerializeField]
    public PlayerInputWrapper PlayerInput;
    MultiTouch _multiTouch;
    public MultiTouch MultiTouch => _multiTouch;
    /// <summary>
    /// Resolves competing enable and disable requests by level, so a higher-level request decides
    /// the wrapper's state.
    /// </summary>
    Controller _playerInputController;

    #region 数据
    private Vector2 _beforeDirection = Vector2.right;
    /// <summary>
    /// This is nullable so that "no aim yet" can be told apart from the origin. GetMouseWorldPos
    /// returns zero until the first aim is cached.
    /// </summary>
    private Vector3? _beforeMouseWorldPos;
    private Vector3 _beforeShootPosition;
    public RectTransform _mainUIform;
    // 其它
    [Inject] private ISubscriber<OnGameOverEvent> _onGameOverEvent;
    private IDisposable _disposOnGameOverEnvet;
    #endregion

    /// <summary>
    /// The resolved state can differ from the requested one while a higher level holds the
    /// controller. Resolved states other than Invalid, JustStick and Normal leave the wrapper as it
    /// is.
    /// </summary>
    public void SetPlayerInputEnable(ControllerState controllerState, int level=1)
    {
        _playerInputController.SetStateUseStrategy(controllerState, level);
        var nest_state = _playerInputController.GetState();
        if (nest_state == ControllerState.Invalid)
        {
            PlayerInput.Disable();
        }
        else if (nest_state == ControllerState.JustStick|| nest_state== ControllerState.Normal)
        {
            PlayerInput.Enable();
        }
    }

    int moveFinger;
  
    public Vector2 GetScreenMove()
    {
        if (GameEntryBase.Instance.NowDevice == DeviceType.Mobile)
        {
            // The tracked finger id is passed in and written back, so later calls keep following
            // the same touch.
            return MultiTouch.GetScreenDrag(moveFinger,out moveFinger);
        }
         return PlayerInput.MouseScreenDrag;
    }
    public Vector3 GetMouseWorldPos(bool isUi = false)
    {
        // The device branches run only when there is a camera and input is enabled. Otherwise the
        // cached aim position is returned.
        if (LogicSingleton<Logic_Camera>.Instance != null && PlayerInput.UIEnabled)
        {
            Vector3 playerPos = LogicSingleton<Logic_Player>.GO.transform.position;
            if (GameEntryBase.Instance.NowDevice == DeviceType.Windows)
            {
                Vector2 mousePosvector2 = PlayerInput.MousePos;
                // Using the near clip plane as the depth gives ScreenToWorldPoint a point on the
                // near plane. Its z is then replaced by the player's depth.
                Vector3 mousePos = new(mousePosvector2.x, mousePosvector2.y, LogicSingleton<Logic_Camera>.Instance.Camera.nearClipPlane);
                Vector3 mouseWorldPos =LogicSingleton<Logic_Camera>.Instance.Camera.ScreenToWorldPoint(mousePos);
                // 2D的玩家视角z通常不变
                mouseWorldPos.z = playerPos.z;
                _beforeMouseWorldPos = mouseWorldPos;
                return mouseWorldPos;
            }
            else if(GameEntryBase.Instance.NowDevice == DeviceType.Mobile)
            {
                if (PlayerInput.UIEnabled)
                {
                    Vector2 mouseInfo = new Vector2(JoystickRight.positionX, JoystickRight.positionY);
                    // There is a 0.1 dead zone on each axis. Smaller stick offsets keep the
                    // previous direction instead of overwriting it.
                    if ((Mathf.Abs(mouseInfo.x) > 0.1f || Mathf.Abs(mouseInfo.y) > 0.1f))
                    {
                        _beforeDirection = mouseInfo;
                    }
                    else
                    {
                        // Screen aiming applies only while the stick rests and TriggerAim is
                        // active with the setting on. The direction stored here is relative to the
                        // world point under the screen centre, so the fallback keeps pointing that
                        // way afterwards.
                        if(_aim && _isOpenScreenAim)
                        {
                            Vector3 mouseWorldPos = LogicSingleton<Logic_Camera>.Instance.Camera.ScreenToWorldPoint(screenPos);
                            mouseWorldPos.z = playerPos.z;
                            _beforeMouseWorldPos = mouseWorldPos;
                            Vector3 position = new Vector3(Screen.width / 2f, Screen.height / 2f, LogicSingleton<Logic_Camera>.Instance.Camera.nearClipPlane);
                            _beforeDirection = (Vector2)(mouseWorldPos -
                                                         LogicSingleton<Logic_Camera>.Instance.Camera.ScreenToWorldPoint(position));
                            return mouseWorldPos; 
                        }
                    }
                    // The direction is not normalised, so the distance is 100 times its length.
                    // For example, direction (1,0) from a player at (2,3) gives (102,3).
                    Vector3 aimPos = playerPos + (Vector3)_beforeDirection * 100;
                   
                    _beforeMouseWorldPos = aimPos;
                    return aimPos;
                }
            }
        }
        if (_beforeMouseWorldPos != null)
        {
            return (Vector3)_beforeMouseWorldPos;
        }

        return Vector3.zero;
    }
    private int aimFingerId = -1;
    private bool _aim;
    /// <summary>
    /// These values are read only by the mobile branch of GetMouseWorldPos.
    /// </summary>
    public void TriggerAim(bool aim,Vector3 screepos)
    {
        screenPos = screepos;
        _aim = aim;
    }
    
    /// <summary>
    /// 获取UI下鼠标本地坐标
    /// </summary>
    /// <param name="uiElement">UI元素（拖拽到指定的RectTransform上以指定具体的UI类型，不传值则默认在Canvas下不带具体类型的RectTransform中获取相对位置，一般情况下可以不传值）</param>
    /// <returns>指定UI元素下鼠标的本地坐标</returns>
    public Vector3 GetUIScreenPosByMouse(RectTransform uiElement = null,bool isUi=false)
    {
        //获取当前鼠标的位置
        if (uiElement == null)
        {
            uiElement = _mainUIform;
        }
        Vector2 mouseScreenPos = PlayerInput.MousePos;
        Vector2 localPoint;
        // A null camera is what Unity expects for a Screen Space Overlay canvas. The Vector2
        // result becomes a Vector3 with z 0, and a failed conversion yields zero.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                uiElement, mouseScreenPos,
                null, out localPoint)
           )
        {
            return localPoint;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// This uses Camera.main rather than the game camera. While input is disabled it returns the
    /// cached shoot position.
    /// </summary>
    public Vector3 GetWorldPosByMouse(bool isUi = false)
    {
        //获取当前鼠标的真实坐标
        Camera nowCamera = Camera.main;
        if (nowCamera != null)
        {
            if (PlayerInput.UIEnabled)
            {
                Vector2 mousePosvector2 = PlayerInput.MousePos;
                Vector3 mousePos = new(mousePosvector2.x, mousePosvector2.y, nowCamera.nearClipPlane);
                return nowCamera.ScreenToWorldPoint(mousePos);
            }
            else
            {
                return _beforeShootPosition;
            }

        }

        return Vector3.zero;
    }

    /// <summary>
    /// The controller and wrapper are rebuilt on every scene entry. The game-over subscription
    /// needs the subscriber to have been injected before this runs.
    /// </summary>
    public override void OnEnterScene()
    {
        base.OnEnterScene();
        PlayerInput = new PlayerInputWrapper();
        _multiTouch = new MultiTouch();
        _playerInputController = new Controller(ControllerState.Normal,
            SetStateStrategy<ControllerState>.SetNormalStateStrategy,
            GetStateStrategy<ControllerState>.HighestGetState,
            GetLevelStrategy<ControllerState>.HighestGetLevel);
        PlayerInput.Enable();
        _mainUIform = ImportantObjectSetting.GetUIFormParent().GetComponent<RectTransform>();
        // 启用多点触控
        Input.multiTouchEnabled = true;
        _multiTouch.OnSwipe += Swipe;
        _isOpenScreenAim = GameSetting.GetSetting<bool>("OpenScreenAim");
        _isOpenAimAndShoot = GameSetting.GetSetting<bool>("OpenAimAndShoot");
        _aim = false;
        _disposOnGameOverEnvet = _onGameOverEvent.Subscribe(OnGameOver);
        
    }

    /// <summary>
    /// Each input type is registered as scoped, so there is one instance per container scope.
    /// </summary>
    public override void Build(IContainerBuilder builder)
    {
        base.Build(builder);
        builder.Register<UtilityPoint>(Lifetime.Scoped);
        builder.Register<PlayerInputActions>(Lifetime.Scoped);
        builder.Register<PlayerInputWrapper>(Lifetime.Scoped);
        builder.Register<MultiTouch>(Lifetime.Scoped);
    }
    public override void OnQuitScene()
    {
        base.OnQuitScene();
        DisposeInput();
    }

    /// <summary>
    /// The null-conditional calls let this run even if OnEnterScene never created these objects.
    /// </summary>
    void DisposeInput()
    {
        _disposOnGameOverEnvet?.Dispose();
        _playerInputController?.Dispose();
        PlayerInput?.Disable();
        PlayerInput?.Dispose();
    }

    /// <summary>
    /// The wrapper is disabled and disposed but the reference is kept, so DisposeInput at scene
    /// quit calls Disable and Dispose on it again.
    /// </summary>
    void OnGameOver(OnGameOverEvent onGameOverEvent)
    {
        PlayerInput?.Disable();
        PlayerInput?.Dispose();
    }

    /// <summary>
    /// 适配摇杆
    /// 屏幕滑动会指向屏幕方向
    /// </summary>
    /// <param name="diretion"></param>
    void Swipe(Vector2 diretion)
    {
        // With screen aim on, a swipe caches an aim point 100 units along the swipe from the
        // player. Nothing is cached if the player object is missing.
        if (_isOpenScreenAim)
        {
            if (LogicSingleton<Logic_Player>.GO!=null)
                _beforeMouseWorldPos = LogicSingleton<Logic_Player>.GO.transform.position + (Vector3)diretion * 100;
        }
    }

    bool _isOpenScreenAim;
    bool _isOpenAimAndShoot;
    Vector3 screenPos;

    /// <summary>
    /// These take effect only when the aim-and-shoot setting was on at scene entry.
    /// </summary>
    void ScreenShootCancel()
    {
        if (_isOpenAimAndShoot)
           PlayerInput.FireCancle();
        Debug_M.Log("ScreenShootCancel");
    }

    void ScreenShoot()
    {
        if (_isOpenAimAndShoot)
            PlayerInput.FireStart();
        Debug_M.Log("ScreenShootCancel");
    }
    /// <summary>
    /// Clears the static singleton reference so the next game resolves a new instance. PlayerInput
    /// is then set to null.
    /// </summary>
    public override void OnQuitGame()
    {
        // 解绑
        ManagerBase<InputManager>.Instance = null;
        _disposOnGameOverEnvet?.Dispose();
        PlayerInput?.Disable();
        PlayerInput?.Dispose();
        PlayerInput = null;
    }
}
