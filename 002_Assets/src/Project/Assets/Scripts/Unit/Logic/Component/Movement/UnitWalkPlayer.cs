/*
 * Drives the player's CharacterController each frame. Update refreshes ground contact and jump
 * velocity and decays the knockback force. Move then applies vertical motion first and, only if
 * walking is allowed, horizontal motion. Walking permission goes through a
 * Controller<ControllerState> that Show builds with SetWalkState as its setter, and EnableMovement
 * acts on the state that controller resolves. Speed is the table speed times a clamped scale times
 * an injected rogue bonus, and walking against the facing is slowed to 70%.
 */
using System;
using Cinemachine.Utility;
using GameMain;
using GARMERO.Utility;
using Sirenix.Serialization;
using UnityEngine;
using VContainer;
using Debug = UnityEngine.Debug;


public class UnitWalkPlayer : UnitBase, IWalkAble, IJumpAble, GameMain.IGetForceAble, IResetState
{


    /// <summary>
    /// 数据引用
    /// </summary>
    [SerializeField] private UnitMoveData movedata;

    /// <summary>
    /// 动画引用
    /// </summary>
    private IPlayAnimation _itgPlayAnimation;

    /// <summary>
    /// 面朝方向引用
    /// </summary>
    private IFlipAble _flipAble;


    #region 接口计算

    private Vector3 _currentMoveDirection;
    private float _currentSpeed;
    
    private bool _isRun;
    private CharacterController _characterController;
    private Vector3 _jumpDirection;
    private IBodyPoint _bodyPoint;
    private float _currentJumpJudgeTime;
    private bool _grounded;
    private Transform _bottom;
    /// <summary>
    /// Radius, and Vector2 offset with z left at 0, of the sphere tested at the Bottom body point
    /// for ground contact; OnDrawGizmos draws the same sphere.
    /// </summary>
    public float GroundCheckSphere = 0.2f;
    public Vector2 GroundCheckSphereOffset = Vector2.zero;
    /// <summary>
    /// 附加速度倍率
    /// </summary>
    private float _appendSpeedScale;

    #endregion


    private void Awake()
    {
        _characterController = GetComponent<CharacterController>();

        _flipAble = gameObject.GetInterface<IFlipAble>();
        _itgPlayAnimation = gameObject.GetInterface<IPlayAnimation>();
        _bodyPoint = gameObject.GetInterface<IBodyPoint>();
    }


    /// <summary>
    /// 体型参数是读表后获取的
    /// </summary>
    public override void Show()
    {
        _characterController.enabled = true;
        _characterController.radius = movedata.BodyRadius;
        _characterController.height = movedata.BodyHeight;
        _characterController.center = movedata.Offset;
        _bottom = _bodyPoint.GetBodyPoint(BodyPointType.Bottom);
        // Each Show builds a fresh permission controller that starts Enabled and discards earlier
        // requests. EnableMovement and Hide use it, so Show must come first.
        WalkPermission = new Controller<ControllerState>(ControllerState.Enabled, SetWalkState,
            GetStateStrategy<ControllerState>.HighestGetState,
            GetLevelStrategy<ControllerState>.HighestGetLevel);
        EnableMovement(ControllerState.Hurting);
    }


    //设置手感状态会考虑优先级
    void SetWalkState(Controller<ControllerState> controller, ControllerState state, int level)
    {
        // A non-Enabled state blocks requests of lower level: with Closed held at level 2, a
        // request at level 1 is ignored, while one at level 2 or higher is applied.
        if (controller.GetState() != ControllerState.Enabled && level < controller.GetLevel())
        {
            //直接忽略,不允许更低优先级状态的更改
            return;
        }
        controller.SetData(state, level);
    }

    public override void Hide()
    {
        // The close request uses level 1 and may be refused, so the controller is disabled
        // directly afterwards either way.
        EnableMovement(ControllerState.Closed);
        OnMove = null;
        _characterController.enabled = false;
    }


    #region 设置与获取速度,方向



    /// <summary>
    /// 调整角色面向方向
    /// </summary>
    /// <param name="direction"></param>
    public void SetDirection(Vector3 direction, float speedScale = 1)
    {
        // Unlike the speed, the direction is neither flattened nor normalized, so its length
        // scales the walk speed and any y component is walked too.
        _currentMoveDirection = direction;
        _speedScale = speedScale;
    }

    /// <summary>
    /// 获取状态下预计速度
    /// </summary>
    /// <returns></returns>
    private float GetFinalSpeed()
    {
        if (!_canMove)
        {
            _currentSpeed = 1f;
        }
         // Example: MaxMoveSpeed 5, _speedScale 1, append 0.2 and a rogue result of 1.5 give 5 ×
         // 1.2 × 1.5 = 9. A scale sum below 0 clamps to 0.
         _currentSpeed = movedata.MaxMoveSpeed * Mathf.Clamp(_speedScale + _appendSpeedScale,0,100) *_welvavelRogueData.GetRogueData(RogueType.增加移动速度).GetResultValue();

        return _currentSpeed;
    }

    /// <summary>
    /// 获取状态下方向
    /// </summary>
    /// <returns></returns>
    private Vector3 GetFinalDirection()
    {
        if (!_canMove)
        {
            return _currentMoveDirection;
        }

        // When IsFaceMoveSame is false the direction is cut to 70%; for example, (-1, 0, 0)
        // becomes (-0.7, 0, 0).
        return _currentMoveDirection * (IsFaceMoveSame() ? 1 : 0.7f);
    }


    public Vector3 GetDirection()
    {
        return _currentMoveDirection;
    }

    #endregion

    /// <summary>
    /// 是否是向面朝方向移动
    /// </summary>
    /// <returns></returns>
    public bool IsFaceMoveSame()
    {
        return _currentMoveDirection.x.IsSignsEqual(_flipAble.GetFlipValue());
    }



    private void SetMove(Vector3 pos)
    {
        if (pos.IsNaN())
        {
            return;
        }
        // The controller is enabled for the call and then set back to _canMove, so vertical motion
        // still applies while walking is closed.
        _characterController.enabled = true;
        //应用移动,以及重力产生的y轴移动
        _characterController.Move(pos);
        _characterController.enabled = _canMove;
    }

    public void SetPosition(Vector3 pos)
    {
        _characterController.enabled = false;
        transform.position = pos;
        _characterController.enabled = true;
    }


    /// <summary>
    /// 获取速度
    /// </summary>
    /// <returns></returns>
    float beforeAnimatorValue;

    public float GetAnimatorValue()
    {
        // The target is zero when no speed has been computed, or after EnableMovement(Closed),
        // which zeroes _currentSpeed.
        float speed;
        //获取当前速度
        if (_currentSpeed <= 0)
        {
            speed = 0;
        }
        else
        {
            float dis = Mathf.Sqrt(_currentMoveDirection.x * _currentMoveDirection.x +
                                   _currentMoveDirection.z * _currentMoveDirection.z);
            if (dis <= 0)
            {
                speed = 0;
            }
            else
            {
                // Forward walking scales by speed over table speed times 2, and backward walking
                // uses a fixed 0.7. With a facing match, length 1, speed 9, MaxMoveSpeed 5 and
                // GetFace 1, the target is 3.6. With no match and a negative x, it is -0.7.
                speed = dis * (IsFaceMoveSame() ? _currentSpeed / movedata.MaxMoveSpeed * 2 : 0.7f) *
                        _flipAble.GetFace() * Mathf.Sign(_currentMoveDirection.x);
            }
        }


        speed = Mathf.Lerp(beforeAnimatorValue, speed, 0.1f);
        beforeAnimatorValue = speed;
        _itgPlayAnimation.SetFloat("speed", speed);
        return speed;
    }

    private void Update()
    {
        if (movedata == null)
        {
            return;
        }
        
        // Ground contact is refreshed before moving, so Move uses this frame's vertical velocity.
        // The force decay after it is slow: at 60 fps, t is about 0.0017 per frame.
        JudgeGround();
        //力的
        force = Vector3.Lerp(force, Vector3.zero, Time.deltaTime * 0.1f);
        //应用最终的速度,暂时计入和敌人统一的命令
        Move();
    }

    #region 跳跃的速度计算

    /// <summary>
    /// 开始跳跃
    /// </summary>
    public bool  Jump(Vector3 jumpDirection)
    {
        if (_grounded)
        {
            _grounded = false;
            // A zero y is replaced by the table JumpSpeed, so callers can pass just a horizontal
            // push.
            if (jumpDirection.y == 0.0f)
            {
                jumpDirection.y = movedata.JumpSpeed;
            }

            _jumpDirection = jumpDirection;
            _currentJumpJudgeTime = _jumpJudgeTime;
            _isJump = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 取消跳跃垂直方向的速度
    /// </summary>
    public void CancelJump()
    {
        // Only a rising jump is cut, and its horizontal part goes with it; once the player is
        // falling, the call has no effect.
        if (_jumpDirection.y > 0)
        {
            _jumpDirection = Vector3.zero;
        }
    }

    public bool IsOnGround()
    {
        return _grounded;
    }

    public void SetFallSpeed(float speed)
    {
        _jumpDirection.y = speed;
    }
    public float GetFallSpeed()
    {
        return _jumpDirection.y;
    }

    public bool IsJump()
    {
        return _isJump;
    }


    /// <summary>
    /// 以恒定速度走下坡
    /// </summary>
    private void JudgeGround()
    {
        if (_currentJumpJudgeTime <= 0)
        {
            // Ground contact is a sphere overlap against the layer mask of JugdeGround, centered
            // at the Bottom point plus the offset.
            _grounded = Physics.CheckSphere
                (_bottom.position + (Vector3) GroundCheckSphereOffset, GroundCheckSphere, movedata.JugdeGround.LayerMask);

            // _isJump ends as soon as checking resumes, so IsJump is true only for the first 0.2 s
            // of a jump.
            _isJump = false;
        }
        else
        {
            _currentJumpJudgeTime -= Time.deltaTime;
        }


        //如果没在地面上
        if (!_grounded)
        {
            _jumpDirection.y -= movedata.Gravity * Time.deltaTime;
        }
        else
        {
            //在控制中跳跃垂直速度为0
            if (!_canMove)
            {
                _jumpDirection.y = 0;
            }
            else
            {
                // Landing while movable also clears knockback and sets a steady -2 downward
                // velocity that Move applies each frame.
                force = Vector3.zero;
                _jumpDirection.y = -2;
            }

            _jumpDirection.x = 0f;
            _jumpDirection.z = 0f;
        }
    }

    [VContainer.Inject] private WelvavelRogueData _welvavelRogueData;

    #endregion


    private bool _canMove = true;


    /// <summary>
    /// 角色是否在执行跳跃阶段
    /// </summary>
    private bool _isJump;

    private float _jumpJudgeTime = 0.2f;
    private Controller<ControllerState> WalkPermission;
    private bool _beforeGround;

    /// <summary>
    /// 外界影响此单位的行动
    /// </summary>
    /// <param name="controllerState"></param>
    /// <param name="permission"></param>
    public void EnableMovement(ControllerState controllerState, int permission = 1)
    {
        // The request passes through the permission strategy first; the switch acts on the
        // resolved state, which can differ from the request.
        WalkPermission.SetStateUseStrategy(controllerState, permission);
        var finalState= WalkPermission.GetState();
        Debug_M.Log($"Player Walk SetState:{finalState}");
        switch (finalState)
        {
            case ControllerState.Enabled:
            case ControllerState.Hurting:
                _characterController.enabled = true;
                _canMove = true;
                break;
            case ControllerState.Closed:
                _currentMoveDirection = Vector3.zero;
                _jumpDirection = Vector3.zero;
                _currentSpeed = 0f;
                _canMove = false;
                _characterController.enabled = false;
                break;
            default:
                break;
        }
    }
    private float _speedScale = 1f;
    public event Action OnMove;

    /// <summary>
    /// 设置速度附加系数(使速度快一些慢一些)
    /// </summary>
    /// <param name="speedScale">一般只需要输入(0-1)</param>
    public void SetSpeedScale(float speedScale)
    {
        _appendSpeedScale = speedScale;
    }
    /// <summary>
    /// 为命令更改的按类型计算
    /// </summary>
    public void OrderMove()
    {
        GetFinalSpeed(); 
        var dir = GetFinalDirection()+force;
        // Direction, force and jump velocity all go through SetMove here, so unlike Move this path
        // runs even with walking closed.
        SetMove(dir * Time.deltaTime * _currentSpeed + _jumpDirection * Time.deltaTime);
        //限定位置
        var zrange = GroundLayer25DManager.Instance.WalkZRange;
        transform.position = new Vector3(transform.position.x, transform.position.y,
            Mathf.Clamp(transform.position.z, zrange.x, zrange.y));
        GetAnimatorValue();
        OnMove?.Invoke();
    }
    
    /// <summary>
    /// 这个函数是自动调用的
    /// </summary>
    /// <returns></returns>
    public virtual bool Move()
    {
        // Vertical motion is applied first and on its own, so falling continues while walking is
        // closed; that branch returns before OnMove fires.
        float speed = _jumpDirection.y;
        //垂直方向
        SetMove(Vector3.up*speed*Time.deltaTime);
        if (!_canMove)
        {
            return false;
        }

        GetFinalSpeed();
        // Force is added to the direction before it is multiplied by speed, so a force of (2, 0,
        // 0) at speed 9 adds 18 units per second.
        var dir = GetFinalDirection() + force;
        Vector3 _jump = _jumpDirection;
        _jump.y = 0;
        //应用移动,以及重力产生的y轴移动
        _characterController.Move(dir * Time.deltaTime * _currentSpeed + _jump * Time.deltaTime);
        //限定位置
        var zrange = GroundLayer25DManager.Instance.WalkZRange;
        transform.position = new Vector3(transform.position.x, transform.position.y,
            Mathf.Clamp(transform.position.z, zrange.x, zrange.y));
        GetAnimatorValue();
        OnMove?.Invoke();
        return true;
    }


    public void GetForce(DamageInfo damageInfo)
    {
        // Knockback replaces any earlier force and cancels jump velocity; Update then decays it,
        // and a movable landing clears it.
        force = damageInfo.direction* damageInfo.strenth;
        _jumpDirection = Vector3.zero;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        if (_bottom!=null)
        {
            Gizmos.DrawWireSphere(_bottom.position + (Vector3)GroundCheckSphereOffset, GroundCheckSphere);
        }
    }
    //力
    private Vector3 force;
    public void ResetState()
    {
        CancelJump();
    }
}
