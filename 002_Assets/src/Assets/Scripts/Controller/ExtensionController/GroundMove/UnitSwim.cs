/*
 * Keeps a unit riding on a surface found by a downward ray, raised by WaterHeight, while letting
 * it steer sideways and run a gravity-driven jump. Update calls Move every frame once unitMoveData
 * is set. FixedUpdate runs JudgeGround while shown, which adds gravity to _jumpDirection in the
 * air and resets it on the ground. SetDirection stores the input, and GetActiveMoveSpeed turns it
 * into the velocity the next Move uses. Show (or ResetData) must run first, because it sizes the
 * CharacterController from unitMoveData and sets _isShow.
 */
using System;
using Cysharp.Threading.Tasks;
using VContainer;
using MessagePipe;
using UnityEngine;

public class UnitSwim : UnitBase, ISwim
{
    [SerializeField]
    public UnitMoveData unitMoveData;
    public float speedScaleAdd;
    bool _canMove;

    public event Action OnMove;

    /// <summary>
    /// Seconds after a jump during which the ground ray is skipped, so the unit cannot count as
    /// landed straight away.
    /// </summary>
    float _jumpJudgeTime = 0.2f;
    IPlayAnimation _playAnimation;
    IFlipAble _flipAble;

    Vector3 _currentMoveDirection;
    /// <summary>
    /// Velocity cached by GetActiveMoveSpeed at the end of each Move, so each Move uses the
    /// velocity from the call before.
    /// </summary>
    Vector3 _currrentMoveSpeed;
    float _currentSpeed;
    CharacterController _characterController;
    /// <summary>
    /// Jump and fall velocity: y takes gravity in JudgeGround, and x/z are added to movement until
    /// landing clears them.
    /// </summary>
    Vector3 _jumpDirection;
    float _currentJumpJudgeTime;
    bool _grounded;
    bool _isShow;
    float _speedScale;
    Vector3 nextPosition;
    /// <summary>
    /// Height above the ray hit point at which the unit is placed each frame.
    /// </summary>
    public float WaterHeight = .1f;


    private void Awake()
    {

        _characterController = this.transform.gameObject.GetComponent<CharacterController>();
        _characterController.enabled = true;
        // Both lookups are optional; calls below that use ?. tolerate a missing component.
        if (this.gameObject.TryGetInterface<IFlipAble>(out var value))
        {
            _flipAble = value;
        }
        if (this.gameObject.TryGetInterface<IPlayAnimation>(out var valueAni))
        {
            _playAnimation = valueAni;
        }
        _characterController = GetComponent<CharacterController>();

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
        speedScaleAdd = 0;

    }


    public override void Hide()
    {
        _isShow = false;
        OnMove = null;
    }


    public virtual bool Move()
    {

        // With movement off the transform is left alone and no OnMove fires.
        if (!_canMove)
        {
            _currentSpeed = 0.0f;
            return false;
        }
        _flipAble?.SetFace(_currrentMoveSpeed.x);
        Vector3 moveSpeed = _currrentMoveSpeed + (_jumpDirection);
        
        // Probes at the position one full second of velocity ahead, not scaled by deltaTime; if
        // nothing is found there, only x is cancelled, while z and the jump y still apply.
        if (!unitMoveData.JugdeGround.Shoot3DGetNear(transform.position + moveSpeed, out RayHitData hitData1))
        {

            moveSpeed.x = 0;
        }
        
        unitMoveData.FindGroundRay.Shoot3DGetNear(transform.position, out RayHitData rayHitData);
        if (rayHitData.IsHit)
        {
            // Snaps to the surface each frame rather than integrating position. Example: hit y=0,
            // WaterHeight 0.1, moveSpeed (2,0,0), deltaTime 0.02 gives x+0.04 and y=0.1. With no
            // hit the unit stays where it is.
            transform.position = rayHitData.HitPoint + moveSpeed * Time.deltaTime + Vector3.up * WaterHeight;
        }

        GetActiveMoveSpeed();
        GetAnimatorValue();
        OnMove?.Invoke();
        return true;
    }

    /// <summary>
    /// Same step as Move, but facing is updated before the _canMove check and nothing is returned.
    /// </summary>
    public void OrderMove()
    {
        _flipAble?.SetFace(_currrentMoveSpeed.x);
        if (!_canMove)
        {
            _currentSpeed = 0.0f;
            return;
        }
        Vector3 moveSpeed = _currrentMoveSpeed + (_jumpDirection);
        
        if (!unitMoveData.JugdeGround.Shoot3DGetNear(transform.position + moveSpeed, out RayHitData hitData1))
        {

           moveSpeed.x = 0;
        }
        unitMoveData.FindGroundRay.Shoot3DGetNear(transform.position, out RayHitData rayHitData);
        if (rayHitData.IsHit)
        {
            transform.position = rayHitData.HitPoint + moveSpeed * Time.deltaTime + Vector3.up * WaterHeight;
        }

        GetActiveMoveSpeed();
        GetAnimatorValue();
        OnMove?.Invoke();
    }

    public void EnableMovement(ControllerState controllerState, int permission = 1)
    {
        // Relies on ControllerState's declared order: every state up to Onground enables this
        // mover and passes Fly to each IMovement found on the object.
        if (controllerState <= ControllerState.Onground)
        {
            if (gameObject.TryGetInterfaces<IMovement>(out var values))
            {
                foreach (var value in values)
                {
                    value.EnableMovement(ControllerState.Fly);
                }
            }
            _characterController.enabled=true;
            this._canMove = true;
        }
        else
        {
            // Turning off clears direction, speed and jump velocity, so re-enabling starts from
            // rest.
            _characterController.enabled = false;
            this._currentMoveDirection = Vector3.zero;
            this._currentSpeed = 0;
            this._canMove = false;
            _jumpDirection = Vector3.zero;
            Debug_M.Log(gameObject.name + ":步行关闭");


        }


    }

    public void SetDirection(Vector3 direction, float speedScale = 1f)
    {
        this._currentMoveDirection = direction;
        this._speedScale = speedScale;
    }

    public Vector3 GetActiveMoveSpeed()
    {
        // Example: MaxMoveSpeed 5, _speedScale 1, speedScaleAdd 0.2 give speed 6, and direction
        // (1,0,0) gives (6,0,0).
        _currentSpeed = unitMoveData.MaxMoveSpeed * (_speedScale + speedScaleAdd);
        Vector3 speedDirection = _currentMoveDirection * _currentSpeed;
        _currrentMoveSpeed = speedDirection;
        return _currrentMoveSpeed;
    }

    public Vector3 GetDirection()
    {
        return _currentMoveDirection;
    }

    public bool IsFaceMoveSame()
    {
        return MyMath.IsSignsEqual(_currentMoveDirection.x, _flipAble.GetFlipValue());
    }

    public void SetPosition(Vector3 pos)
    {
        // The CharacterController is disabled around the teleport so it does not hold on to its
        // own position.
        _characterController.enabled = false;
        this.transform.position = pos;
        _characterController.enabled = true;
    }


    float  beforeAnimatorValue;
    public float GetAnimatorValue()
    {
        // 计算新的目标值
        float newValue;
          if(!_canMove )
        {
            newValue = 0;
        }
        else
        {
            // Uses only the horizontal x/z length of the direction; y is ignored.
            newValue = Mathf.Sqrt(_currentMoveDirection.x * _currentMoveDirection.x + _currentMoveDirection.z * _currentMoveDirection.z);
        }
        float threshold = newValue * (_speedScale + speedScaleAdd);

        // Moves 10% toward the target per call. From 0 toward 1 it goes 0.1, then 0.19.
        threshold = Mathf.Lerp(beforeAnimatorValue, threshold, 0.1f);
        beforeAnimatorValue = threshold;
        _playAnimation?.SetFloat("speed", threshold);
        return threshold;

    }

    public int GetFace()
    {
        return _flipAble.GetFlipValue();
    }


    private void FixedUpdate()
    {
        if (_isShow) JudgeGround();
    }

    private void Update()
    {
        if (unitMoveData == null)
        {
            return;
        }
        Move();
    }

    public bool Jump(Vector3 jumpDirectiopn)
    {
        // A jump starts only from the ground. The judge timer keeps JudgeGround from re-grounding
        // for 0.2 s, and Mathf.Sign gives +1 for x=0.
        if (_grounded)
        {
            _grounded = false;
            _jumpDirection = jumpDirectiopn;
            _currentJumpJudgeTime = _jumpJudgeTime;
            _playAnimation.PlayAnimation("jumpup");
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


        // The on-ground value of -0.2 set in JudgeGround also passes this test.
        if (_jumpDirection.y <= -0.1f)
        {
            _playAnimation.PlayAnimation("jumpfall");

            return true;
        }

        return false;
    }

    public bool IsOnGround()
    {
        if (_grounded)
        {
            // Plays "jumpdown" on every call while grounded, not only on landing.
            _playAnimation.PlayAnimation("jumpdown");
        }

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

    void JudgeGround()
    {
        if (_currentJumpJudgeTime <= 0)
        {
            _grounded = unitMoveData.JugdeGround.Shoot3DGetNear(this.transform.position, out RayHitData hitdata);
        }
        else
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step.
            _currentJumpJudgeTime -= Time.deltaTime;
        }


        if (!_grounded)//不落地 重力施加
        {
            _jumpDirection.y -= unitMoveData.Gravity * Time.deltaTime;
        }
        else//落地
        {
            if (!_canMove)
            {
                _jumpDirection = Vector3.zero;
            }
            else
            {
                // Moving units keep a small downward y on the ground. Units that cannot move have
                // it zeroed.
                _jumpDirection.y = -0.2f;
            }
            _jumpDirection.x = 0;
            _jumpDirection.z = 0;
        }
    }

}
