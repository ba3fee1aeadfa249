/*
 * Drives a ground unit through a CharacterController. Callers set a flat direction and a speed
 * scale; Update then calls Move every frame and raises OnMove, and FixedUpdate, while the unit is
 * shown, runs the ground check that feeds gravity and jump velocity. Walking along x is dropped
 * whenever the ground probe ahead of the unit finds nothing. EnableMovement gates motion through
 * _canMove and the controller's enabled flag. Show needs unitMoveData before it can size the
 * controller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GameMain;
using Sirenix.OdinInspector;
using UnityEngine;



/// <summary>
/// 敌人的步行手感组件
/// </summary>
public class UnitWalkEnemy : UnitBase, IWalkAble
{

    public event Action OnMove;

    [SerializeField] public UnitMoveData unitMoveData;
    public float speedScaleAdd;

    private bool _canMove;
    private IPlayAnimation _playAnimation;
    private IFlipAble _flipAble;

    private Vector3 _currentMoveDirection;
    private Vector3 _currrentMoveSpeed;
    private float _currentSpeed;

    private CharacterController _characterController;
    /// <summary>
    /// Jump and gravity velocity in units per second; JudgeGround changes it each physics step and
    /// Move adds it to the walking motion.
    /// </summary>
    private Vector3 _jumpDirection;
    private float _currentJumpJudgeTime;
    private float _jumpJudgeTime = 0.2f;
    private bool _grounded;

    private bool _isShow = false;
    private float _speedScale;
    private Vector3 nextPosition;
    float beforeAnimatorValue;

    private void Awake()
    {
        _characterController = transform.gameObject.GetComponent<CharacterController>();
        _characterController.enabled = false;
        if (gameObject.TryGetInterface<IFlipAble>(out var flipAble))
        {
            _flipAble = flipAble;
        }

        if (gameObject.TryGetInterface<IPlayAnimation>(out var playAnimation))
        {
            _playAnimation = playAnimation;
        }
    }

    public void ResetData(UnitMoveData unitMoveData)
    {
        this.unitMoveData = unitMoveData;
        Show();
    }

    public override void Show()
    {
        _characterController.radius = unitMoveData.BodyRadius;
        _characterController.height = unitMoveData.BodyHeight;
        _characterController.center = unitMoveData.Offset;
        _isShow = true;
        speedScaleAdd = 0f;
    }

    public override void Hide()
    {
        _isShow = false;
        OnMove = null;
    }

    /// <summary>
    /// 移动,返回是否允许移动
    /// </summary>
    public virtual bool Move()
    {
        // With movement closed no motion is applied, gravity included, and the animator value is
        // left as it was.
        if (!_canMove)
        {
            _currentSpeed = 0f;
            return false;
        }

        var speed = GetActiveMoveSpeed();
        _flipAble?.SetFace(speed.x);
        
        //预判移动,看是否会撞墙
        var finalmove = speed;
        speed.y = 0;  //把因重力产生的y轴数值暂时设0
        // The probe starts a full second of travel ahead along x: moving right with MaxMoveSpeed 3
        // and scale 1, it starts 3 units ahead. A false result drops the x motion but keeps z.
        if (!unitMoveData.JugdeGround.Shoot3DGetNear(transform.position + new Vector3(speed.x, 0, 0), out var hit))
        {
            finalmove.x = 0;
        }
        
        //应用移动,以及重力产生的y轴移动
        _characterController.Move(finalmove * Time.deltaTime + _jumpDirection * Time.deltaTime);

        GetAnimatorValue();

        return true;
    }


    /// <summary>
    /// 为命令更改的按类型计算
    /// </summary>
    public  void OrderMove ()
    {
        var speed = GetActiveMoveSpeed();
        _flipAble?.SetFace(speed.x);
        
        var finalmove = speed + _jumpDirection;
        
        // Unlike Move, this runs regardless of _canMove, folds the jump velocity in before the
        // probe, and offsets the probe along z as well as x.
        if (!unitMoveData.JugdeGround.Shoot3DGetNear(transform.position + new Vector3(speed.x, 0, speed.z), out var hit))
        {
            finalmove.x = 0;
        }

        SetMove(finalmove * Time.deltaTime);

        GetAnimatorValue();
    }

    private void SetMove(Vector3 pos)
    {
        // A disabled CharacterController does not move, so it is switched on for the call and then
        // left matching _canMove.
        _characterController.enabled = true;
        //应用移动,以及重力产生的y轴移动
        _characterController.Move(pos);
        _characterController.enabled = _canMove;
    }
    


    /// <summary>
    /// 外界影响此单位的行动
    /// </summary>
    /// <param name="controllerState"></param>
    /// <param name="permission"></param>
    public void EnableMovement(ControllerState controllerState, int permission = 1)
    {
        switch (controllerState)
        {
            case ControllerState.Enabled:
            case ControllerState.Hurting:
                // Every IMovement on the object is told to close before this one opens; the two
                // assignments after the loop run last, so this component ends up movable whatever
                // the loop did.
                if (gameObject.TryGetInterfaces<IMovement>(out var movements))
                {
                    foreach (var movement in movements)
                    {
                        movement.EnableMovement(ControllerState.Closed);
                    }
                }

                _characterController.enabled = true;
                _canMove = true;
                break;
            // Every other state closes walking and clears direction, speed and jump velocity; the
            // permission argument is not consulted.
            default:
                _characterController.enabled = false;
                _currentMoveDirection = Vector3.zero;
                _currentSpeed = 0f;
                _canMove = false;
                _jumpDirection = Vector3.zero;
                Debug_M.Log(gameObject.name + ":步行关闭");
                break;
        }
    }


    #region 设置与获取速度,方向

    /// <summary>
    /// 调整角色面向方向
    /// </summary>
    /// <param name="direction"></param>
    public void SetDirection(Vector3 direction, float speedScale = 1)
    {
        direction.y = 0;
        direction = direction.normalized;
        _currentMoveDirection = direction;
        _speedScale = speedScale;
    }

    public Vector3 GetActiveMoveSpeed()
    {
        // Also refreshes _currentSpeed: MaxMoveSpeed 4 with scale 1 and speedScaleAdd 0.5 gives 6,
        // and direction (0.6, 0, 0.8) yields (3.6, 0, 4.8).
        _currentSpeed = unitMoveData.MaxMoveSpeed * (_speedScale + speedScaleAdd);
        return _currentMoveDirection * _currentSpeed;
    }

    public Vector3 GetDirection()
    {
        return _currentMoveDirection;
    }


    /// <summary>
    /// 是否是向面朝方向移动
    /// </summary>
    /// <returns></returns>
    public bool IsFaceMoveSame()
    {
        return (_currentMoveDirection.x).IsSignsEqual(_flipAble.GetFlipValue());
    }

    #endregion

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
    public float GetAnimatorValue()
    {
        // && binds tighter than ||, so the target is zero when movement is closed, or when both
        // direction components are under 0.1.
        float speed;
        //获取当前速度
        if (!_canMove || Mathf.Abs(_currentMoveDirection.x) < 0.1f && Mathf.Abs(_currentMoveDirection.y) < 0.1f)
        {
            speed = 0;
        }
        else
        {
            speed = unitMoveData.MaxMoveSpeed;
        }

        speed = speed * (_speedScale + speedScaleAdd);
        // Moves 10% of the way toward the target each call: from 0 toward 5 it gives 0.5, then
        // 0.95, then 1.355.
        speed = Mathf.Lerp(beforeAnimatorValue, speed, 0.1f);
        beforeAnimatorValue = speed;
        _playAnimation?.SetFloat("speed", speed);
        
        
        return speed;
    }


    public int GetFace()
    {
        return _flipAble.GetFlipValue();
    }

    private void FixedUpdate()
    {
        if (!_isShow)
        {
            return;
        }


        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so gravity and the jump
        // window advance once per physics step.
        JudgeGround();
    }

    private void Update()
    {
        if (unitMoveData == null)
        {
            return;
        }

        Move();
        OnMove?.Invoke();
    }

    #region 跳跃

    /// <summary>
    /// 开始跳跃
    /// </summary>
    public bool Jump(Vector3 jumpDirectiopn)
    {
        if (_grounded)
        {
            // The 0.2 s window stops JudgeGround from probing, so _grounded stays false and
            // gravity acts during that time. Jump also calls _playAnimation and _flipAble without
            // a null check.
            _grounded = false;
            _jumpDirection = jumpDirectiopn;
            _currentJumpJudgeTime = _jumpJudgeTime;

            _playAnimation.PlayAnimation("jumpup");
            // Mathf.Sign returns 1 for zero, so a jump with no x component faces the positive
            // side.
            _flipAble.SetFace((int)Mathf.Sign(_jumpDirection.x));
            return true;
        }

        return false;
    }

    public void CancelJump()
    {
        _jumpDirection = Vector3.zero;
    }

    public bool JudgeFall()
    {
        // With Gravity 20 and a 0.02 s step, a jump with y 8 loses 0.4 per step. It first reports
        // falling after 21 steps, at -0.4.
        if (_jumpDirection.y <= -0.1f)
        {
            return true;
        }

        return false;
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
        return false;
    }

    private void JudgeGround()
    {
        if (_currentJumpJudgeTime <= 0)
        {
            if (unitMoveData.FindGroundRay.Shoot3DGetNear(transform.position, out var hit))
            {
                _grounded = true;
            }
            else
            {
                _grounded = false;
            }
        }
        else
        {
            _currentJumpJudgeTime -= Time.deltaTime;
        }


        //如果没在地面上
        if (!_grounded)
        {
            _jumpDirection.y -= unitMoveData.Gravity * Time.deltaTime;
        }
        else
        {
            //在控制中跳跃垂直速度为0
            if (!_canMove)
            {
                _jumpDirection = Vector3.zero;
            }
            else
            {
                // While grounded and movable, a steady -0.2 downward velocity is kept, and Move
                // adds it each frame.
                _jumpDirection.y = -0.2f;
            }


            // Landing drops any horizontal jump velocity, so a jump's sideways push ends on
            // touchdown.
            _jumpDirection.x = 0f;
            _jumpDirection.z = 0f;
        }
    }

    #endregion
}
