/*
 * Gives a unit a timed horizontal dash with a height arc, a cooldown and a temporary combat camp.
 * BeginRush checks the open flag, the cooldown and the grounded re-arm. It then registers a
 * timeline action whose per-tick callback, Rushing, drives movement and whose end callback,
 * RushOver, restores movement and camp. Update counts the cooldown down and re-arms only once the
 * unit is on the ground. Readiness is mirrored into the blackboard key "RushCd", which Show
 * creates and Hide removes.
 */
using System.ComponentModel.Design.Serialization;
using VContainer;
using UnityEngine;
using Welvavel;
using GameKit.Dependencies.Utilities.Types;
using GameKit.Dependencies.Utilities;
using GARMERO.Combat;
using GARMERO;
using DG.Tweening;

namespace Welvavel
{
    public class UnitRush : UnitBase,IRushAble,IResetState
    {
        [SerializeField] UnitRushData rushData;
        /// <summary>
        /// Seconds left before another rush; set to rushData.rushCd at rush start and lowered every
        /// frame, so it goes negative while idle.
        /// </summary>
        float currentRushCd;
        bool isRushing = false;
        private IPlayAnimation playAnimation;
        IWalkAble _walkAble;
        IFlipAble _flipAble;
        IJumpAble _jumpAble;
        [Inject]private CombatManager _combatManager;
        /// <summary>
        /// Id of the running timeline action, -1 when none; killed before a new one is added and
        /// when the rush ends.
        /// </summary>
        int rushTimeActionId;
        /// <summary>
        /// Set by Show, Hide and SetEnbale. When false, BeginRush refuses and Rushing ticks do
        /// nothing, but a running timeline still ends through RushOver.
        /// </summary>
        private bool isOpen = true;

        private void Awake()
        {
             _walkAble = gameObject.GetInterface<IWalkAble>();
             _flipAble = gameObject.GetInterface<IFlipAble>();
             _jumpAble = gameObject.GetInterface<IJumpAble>();
             playAnimation = gameObject.GetInterface<IPlayAnimation>();
        }

        public override void Show()
        {
            isOpen = true;
            gameObject.ToolBlackBorad().SetBbData("RushCd",false);
        }

        public override void Hide()
        {
            isOpen = false; 
            gameObject.ToolBlackBorad().RemoveBbData("RushCd"); 
        }

        bool isMovingBackward;
        float fallVelocity;
        private void Update()
        {
            currentRushCd -= Time.deltaTime;
            // _canrush starts false, so even the first rush waits for a frame with the unit on the
            // ground, and after each rush the unit must touch ground again before the next.
            if(!_canrush && currentRushCd<=0 && _jumpAble.IsOnGround())
            {
                _canrush = true;
                gameObject.ToolBlackBorad().SetBbData("RushCd", false);

            }
        }
        private Vector3 _rushDir;
        private bool _canrush;
        private float _beginY;
        void Rushing(TimeAction timeAction)
        {
            if (!isOpen)
            {
                return;
            }
            // Fall speed is zeroed and y is written directly on each tick so gravity does not pull
            // against the arc; the height is an offset from _beginY, the y where the rush began.
            _jumpAble.SetFallSpeed(0);
            _walkAble.SetDirection( new Vector3(_rushDir.x,0,0), rushData.rushSpeed);
            _walkAble.OrderMove();
            float height = MyMath.GetCurveFloat(rushData.RushHight, rushData.RushMaxHeightNormalized, timeAction.RemainTimeNormalized);
            transform.position = new Vector3(transform.position.x,_beginY + height,transform.position.z);
        }
        public bool BeginRush()
        {
            if (!isOpen)
            {
                return false;
            }
            if (currentRushCd > 0)
            {
                return false;
            }

            if (!_canrush)
            {
                return false;
            }
            // Readiness is used up here, and the blackboard key stays true until Update re-arms
            // it.
            _canrush = false;

            gameObject.ToolBlackBorad().SetBbData("RushCd", true);

            _beginY = transform.position.y;
            
            // Any earlier timeline action is killed first so two rushes never tick at once; the
            // third callback clears the stored id.
            TimeLineManager.KillTimingAction(rushTimeActionId);
            rushTimeActionId= TimeLineManager.AddTimingAction(rushData.RushTime, RushOver, Rushing, () => { rushTimeActionId = -1; });

            currentRushCd = rushData.rushCd;
            isRushing = true;

            // The camp type change lasts until RushOver calls ResetCampType.
            gameObject.ToolCombat().SetCampType(rushData.RushCampType);
            // Only the x of the current walk direction is kept; with no horizontal input, the
            // facing sign is used instead.
            _rushDir = _walkAble.GetDirection().normalized;
            _rushDir.y = 0;
            _rushDir.z = 0;
            if (_rushDir.x == 0)
            {
                _rushDir.x = _flipAble.GetFace();
            }
            string realAnimationName = rushData.rushAnimation;
            // Backward means rushing against the facing: facing left (negative) while rushing
            // right, or facing right while x <= 0. Facing 1 with _rushDir.x of -1 plays
            // rushAnimation + "_back".
            isMovingBackward = _flipAble.GetFace()<0?_rushDir.x > 0 : _rushDir.x <= 0 ;
            realAnimationName += isMovingBackward ? "_back" : "";
            playAnimation.PlayAnimation(realAnimationName);
            Debug_M.Log("Player Rush");
            // Movement stays locked until RushOver sets it back to Playing.
            _walkAble.EnableMovement(ControllerState.Locked, 1);
            return true;
        }

        public void RushOver()
        {
            RushOver(null);
        }
        /// <summary>
        /// Runs as the timeline end callback and also directly from the parameterless overload and
        /// ResetState, so even with no rush active it zeroes direction, unlocks movement and resets
        /// the camp.
        /// </summary>
        public void RushOver(TimeAction action) 
        {
            TimeLineManager.KillTimingAction(rushTimeActionId);
            _jumpAble.SetFallSpeed(0);
            _walkAble.SetDirection(Vector3.zero,1);
            _walkAble.EnableMovement(ControllerState.Playing); 
            _combatManager.ResetCampType(gameObject);
            isRushing = false; rushTimeActionId = -1;
        }

        public bool IsRushing()
        {
            return isRushing;
        }

        public void SetEnbale(bool enable)
        {
            // Only toggles isOpen; unlike Show and Hide, it leaves the "RushCd" key as it is.
            isOpen = enable;
        }

        public void ResetState()
        {
            RushOver();
        }
    }
}
