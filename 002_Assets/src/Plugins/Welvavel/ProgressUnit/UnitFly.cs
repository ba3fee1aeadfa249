/*
 * Moves a unit every frame along a stored direction while flight is enabled. Speed is the
 * serialized MaxMoveSpeed times a per-call scale. Each step raises OnMove and sets the facing
 * through any IFlipAble on the object. EnableMovement gates the per-frame flight, Hide disables it
 * and drops all OnMove subscribers, and Show resets the speed bonus.
 */
using UnityEngine;
using VContainer;

namespace Welvavel
{
    public class UnitFly : UnitBase, IFlyAble
    {
        [SerializeField] UnitMoveData _moveData;
        bool _isOpen;
        Vector3 _direction;
        private System.Action _onMove;

        public   event System.Action OnMove
        {
            add => _onMove += value;
            remove => _onMove -= value;
        }

        IFlipAble _flipAble;
        private int _beforeFace;

        private void Awake()
        {
            _flipAble = gameObject.GetInterface<IFlipAble>();
        }

        public override void Show()
        {
            speedScaleAdd = 0;
        }

        public override void Hide()
        {
            EnableMovement(ControllerState.Locked);
            _onMove = null;

        }

        public void EnableMovement(ControllerState controllerState,int permission = 1)
        {
            Debug_M.Log(gameObject.name+":开启飞行");
            // States ordered at or below Rushing in the enum enable flight, and any later state
            // disables it.
            if (controllerState <= ControllerState.Rushing)
            {
                _isOpen = true;
            }
            else
            {
                _isOpen = false;
            }
        }
        public float speedScaleAdd;
        float _speedScale = 1;
        public void SetDirection(Vector3 direction, float speedScale = 1)
        {
            _direction = direction;
            // Example: a speedScale of 1 with speedScaleAdd 0.5 gives 1.5. The bonus is read only
            // here, so changing speedScaleAdd has no effect until SetDirection is called again.
            _speedScale = speedScale + speedScaleAdd;
        }

        public Vector3 GetDirection()
        {
            return _direction;
        }

        private void Update()
        {
            if (!_isOpen)
            {
                return;
            }
            Fly();
            // Facing follows the horizontal component of the direction.
            _flipAble?.SetFace(_direction.x);
        }

        public void Fly()
        {
            // The direction is used as given, so its length scales the speed as well.
            transform.position += _direction * Time.deltaTime * _moveData.MaxMoveSpeed * _speedScale;
            _onMove?.Invoke();
        }
    }
}
