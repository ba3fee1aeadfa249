/*
 * Drives a unit through a CharacterController: horizontal movement from a direction and speed
 * scale, plus a separate vertical velocity for jumping, gravity and grounding. Each Update first
 * checks the ground and decays any knockback force, then moves the unit while movement is enabled.
 * Jump, CancelJump, SetFallSpeed and GetForce all act on the shared _jumpDirection vector.
 * JudgeGround pulls that vector down by gravity in the air and pins it to a small downward value
 * on the ground. After every move the animator's speed parameter is smoothed and OnMove fires.
 */
using BelmeLix;
using BelmeLix.Data;
using BelmeLix.Item;
using System;
using UnityEngine;
using VContainer;
using GameMain;


public class UnitPlayerWalk : UnitBase, IMovement, IWalkAble, IJumpAble , IGetForceAble {

    [SerializeField]
    private UnitMoveData movedata;
    IPlayAnimation _itgPlayAnimation;
    private IFlipAble _flipAble;

    [SerializeField]
    public float GroundCheckSphere = 0.2f;
    [SerializeField]
    public Vector2 GroundCheckSphereOffset = Vector2.zero;
    private Vector3 _currentMoveDirection = Vector3.zero;
    private float _currentSpeed = 0;
    public event Action OnMove;
    private bool _canMove = true;
    private bool _isRun = false;
    private CharacterController _characterController;

    private Vector3 _jumpDirection = Vector3.zero;
    private IBodyPoint _bodyPoint;
    /// <summary>
    /// After a jump, ground checks are skipped for this many seconds, so _grounded stays false
    /// while the unit leaves the surface.
    /// </summary>
    private float _jumpJudgeTime = 0.2f;
    private float _currentJumpJudgeTime = 0;
    private bool _grounded;
    private Transform _bottom;
    private float _speedScale = 1;
    private float _appendSpeedScale = 0;
    private bool _isJump;
    private float beforeAnimatorValue;
    private bool _beforeGround;

    Vector3 force;

    private void Awake() {
        _characterController = GetComponent<CharacterController>();
        _flipAble = gameObject.GetInterface<IFlipAble>();
        _itgPlayAnimation = gameObject.GetInterface<IPlayAnimation>();
        _bodyPoint = gameObject.GetInterface<IBodyPoint>();
    }
    public override void Show() {
        _characterController.enabled = true;
        _characterController.radius = movedata.BodyRadius;
        _characterController.height = movedata.BodyHeight;
        _characterController.center = movedata.Offset;
        _bottom = _bodyPoint.GetBodyPoint(BodyPointType.Bottom);
        EnableMovement();
    }
    public override void Hide() {
        DisableMovement();
        OnMove = null;
        _characterController.enabled = false;
    }



    public virtual bool Move() {

        if (!_canMove) {
            return false;
        }
        GetFinalSpeed();
        // Knockback force is added to the direction before scaling, so it is also multiplied by
        // the current speed; the vertical velocity is applied unscaled.
        var move = GetFinalDirection() + force;
        _characterController.Move(move * Time.deltaTime * _currentSpeed + _jumpDirection * Time.deltaTime);
        GetAnimatorValue();
        OnMove?.Invoke();
        return true;
    }

    /// <summary>
    /// 指令移动
    /// </summary>
    public void OrderMove() {
        // The controller is switched on just for this one move and off again, so this works while
        // walking is disabled.
        _characterController.enabled = true;
        GetFinalSpeed();
        // Here the vertical velocity is scaled by speed too, unlike in Move.
        var move = GetFinalDirection() + _jumpDirection + force;
        _characterController.Move(move * Time.deltaTime * _currentSpeed);
        _characterController.enabled = false;
        GetAnimatorValue();
        OnMove?.Invoke();
    }
    public void EnableMovement() {
        _characterController.enabled = true;
        _canMove = true;
        Debug_M.Log("开启步行");
    }

    public void DisableMovement() {
        _currentMoveDirection = Vector3.zero;
        _jumpDirection = Vector3.zero;
        _currentSpeed = 0;
        _canMove = false;
        _characterController.enabled = false;
    }
    public void SetSpeedScale(float speedScale) {
        _appendSpeedScale = speedScale;
    }
    public void SetDirection(Vector3 direction, float speedScale = 1) {

        _currentMoveDirection = direction;
        _speedScale = speedScale;
    }

    private float GetFinalSpeed() {
        if (!_canMove) { _currentSpeed = 1; }
        // Speed is MaxMoveSpeed times the sum of both scales clamped to 0..100, e.g. max 5, scale
        // 1 and extra 0.5 gives 7.5; a negative sum gives 0.
        _currentSpeed = movedata.MaxMoveSpeed * Mathf.Clamp((_speedScale + _appendSpeedScale), 0, 100);
        return _currentSpeed;
    }
    private Vector3 GetFinalDirection() {
        if (!_canMove) { return _currentMoveDirection; }
        // Moving against the facing direction is slowed to 70 percent.
        return _currentMoveDirection * (IsFaceMoveSame() ? 1 : 0.7f);
    }
    public Vector3 GetDirection() {
        return _currentMoveDirection;
    }
    public bool IsFaceMoveSame() {
        return MyMath.IsSignsEqual(_currentMoveDirection.x, _flipAble.GetFlipValue());
    }

    public void SetPosition(Vector3 pos) {
        // The controller is disabled around the teleport since an enabled CharacterController can
        // override a direct transform change.
        _characterController.enabled = false;
        transform.position = pos;
        _characterController.enabled = true;
    }

    public float GetAnimatorValue() {
        float cur;
        if (_currentSpeed <= 0) {
            cur = 0;
        }
        else {
            // Only the horizontal x and z parts count toward the animation speed.
            float magnitude = Mathf.Sqrt(_currentMoveDirection.x * _currentMoveDirection.x + _currentMoveDirection.z * _currentMoveDirection.z);
            if (magnitude <= 0) {
                cur = 0;
            }
            else {
                // Forward motion gives magnitude times twice the speed ratio, so a unit direction
                // at full speed gives 2; backing up gives a fixed 0.7. The result is then signed
                // by GetFace times the sign of x.
                cur = magnitude * (IsFaceMoveSame() ? _currentSpeed / movedata.MaxMoveSpeed * 2 : 0.7f) * _flipAble.GetFace() * Mathf.Sign(_currentMoveDirection.x);
            }
        }
        // Each call moves the value 10 percent toward the target, so the parameter eases over
        // several frames instead of jumping.
        cur = Mathf.Lerp(beforeAnimatorValue, cur, 0.1f);
        beforeAnimatorValue = cur;
        _itgPlayAnimation.PlayAnimation("speed", cur);
        return cur;
    }

    private void Update() {
        if (movedata == null) {
            return;
        }

        //最终解算
        JudgeGround();
        // Knockback fades slowly here, by 10 percent of deltaTime per frame; on the ground
        // JudgeGround clears it outright while movement is enabled.
        force = Vector3.Lerp(force, Vector3.zero, Time.deltaTime * 0.1f);

        if (_canMove) {
            Move();
        }

    }



    public bool Jump(Vector3 jumpDirection) {

        if (_grounded) {
            _grounded = false;
            // A jump with no vertical part gets the configured JumpSpeed; horizontal parts stay
            // until landing, when JudgeGround zeroes x and z.
            if (jumpDirection.y == 0) {
                jumpDirection.y = movedata.JumpSpeed;
            }
            _jumpDirection = jumpDirection;
            _currentJumpJudgeTime = _jumpJudgeTime;
            _isJump = true;
            return true;
        }
        return false;
    }

    public void CancelJump() {
        // Only an upward jump is cut; afterwards gravity takes over from zero.
        if (_jumpDirection.y > 0) {
            _jumpDirection = Vector3.zero;
        }
    }
    public bool IsOnGround() {
        return _grounded;
    }

    public void SetFallSpeed(float speed) {
        _jumpDirection.y = speed;
    }
    public float GetFallSpeed() {
        return _jumpDirection.y;
    }

    public bool IsJump() {
        return _isJump;
    }

    private void JudgeGround() {
        if (_currentJumpJudgeTime <= 0) {
            // The sphere test runs only once the post-jump delay has run out, and the jump flag is
            // cleared at that point.
            _grounded = Physics.CheckSphere(_bottom.position + (Vector3)GroundCheckSphereOffset, GroundCheckSphere, movedata.JugdeGround.LayerMask);
            _isJump = false;
        }
        else {
            _currentJumpJudgeTime -= Time.deltaTime;
        }

        if (!_grounded) {
            _jumpDirection.y -= movedata.Gravity * Time.deltaTime;
            return;
        }
        else {
            if (!_canMove) {
                _jumpDirection.y = 0;
            }
            else {
                force = Vector3.zero;
                // A small constant downward speed keeps the controller pressed to the ground while
                // walking.
                _jumpDirection.y = -2;
            }
        }
        _jumpDirection.x = 0;
        _jumpDirection.z = 0;
    }


    public void GetForce(DamageInfo damageInfo) {
        // Knockback replaces any previous force and cancels the current vertical velocity.
        force = damageInfo.direction * damageInfo.strenth;
        _jumpDirection = Vector3.zero;

    }



    private void OnDrawGizmos() {
        Gizmos.color = Color.black;
        if (_bottom != null) {
            Gizmos.DrawWireSphere(_bottom.position + (Vector3)GroundCheckSphereOffset, GroundCheckSphere);
        }
    }


}
