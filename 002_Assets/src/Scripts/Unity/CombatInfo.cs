/*
 * Holds a unit's camp membership and its current combat target. Setting a camp writes it through
 * the object's ICampType and moves the GameObject to the physics layer that the camp data gives
 * this object's camp tag. When the camp is contained in followCampType, the same camp is also
 * pushed to the linked follower units. The current target and the previous one are both kept, and
 * each is dropped on read once its object becomes inactive in the hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace GARMERO.Combat
{
    public class CombatInfo : UnitBase,ICombat,ICampType,IHaveTarget
    {
        private CampType campType;
        
        /// <summary>
        /// Units that copy this unit's camp. Null entries are skipped, and each follower applies
        /// its own followCampType check to its own followers in turn.
        /// </summary>
        [FormerlySerializedAs("FollowCampTypes")] public List<CombatInfo> followCampInfos;

        /// <summary>
        /// Treated as a set of flags, and only camps contained in it are passed to followers. With
        /// followCampType A|B, switching to A updates the followers, while switching to C does not.
        /// </summary>
        public CampType followCampType;

        [SerializeField]
        private CampType defaultCampType;
        [SerializeField]
        private CampTag defaultCampTag;
        public CampType CampType
        {
            get => campType;
            set => campType = value;
        }

        public CampTag CampTag
        {
            get => defaultCampTag;
            set => defaultCampTag = value;
        }


        [SerializeField] 
        private float attackCD = 0.5f;


        private GameObject _target;
        private GameObject _beforeTarge;

        public event Action<GameObject> OnTargetChanged;
        public override void Show()
        {
            gameObject.ToolCombat().SetCampType(defaultCampType);
        }
        
        public override void Hide()
        {
            _target = null;
        }
        
        /// <summary>
        /// Passing null falls back to defaultCampType, and the returned value is the camp that was
        /// applied.
        /// </summary>
        public CampType ResetCampType(CampType? campType = null)
        {
            var resultToCampType = (campType == null ? defaultCampType : campType.Value);
            var campTypeToSet = campType == null ? defaultCampType : campType.Value;
            SetCampType(campTypeToSet);
            if(followCampType.HasFlag(campTypeToSet))
            {
                foreach (var followCampInfo in followCampInfos)
                {
                    followCampInfo?.SetCampType(campTypeToSet);
                }
            }
            return resultToCampType;
        }

        public void SetCampType(CampType campType)
        {
            // Unity reports a destroyed GameObject as null, so this stops work on a destroyed
            // unit.
            if(gameObject == null)
                return;
            // GetCampData throws for a camp that has no entry in the manager's table.
            var campData = ManagerBase<CombatManager>.Instance.GetCampData(campType);
            
            ICampType communicationObj = gameObject.GetInterface<ICampType>();
            communicationObj.CampType = campType;
            // The layer comes from the new camp's tag table, keyed by this object's CampTag rather
            // than by its camp.
            int layer = campData.CampTagDatas[communicationObj.CampTag].Layer;
            gameObject.layer = layer;
            
            if (followCampType.HasFlag(campType))
            {
                foreach (var followCampInfo in followCampInfos)
                {
                    followCampInfo?.SetCampType(campType);
                }
            }
        }

        public GameObject GetTarget()
        {
            // Inactive targets are cleared lazily here, on read.
            if(_target != null && !_target.activeInHierarchy)
            {
                _target = null;
            }
            return _target;
        }

        public void SetTarget(GameObject target)
        {
            if (_target == target)
                return;
            if (target == null)
                return;
            if(!target.activeInHierarchy)
                return;
            // The event fires before the fields change, so a handler that calls GetTarget still
            // sees the old target. Null, repeated and inactive targets never reach this point.
            OnTargetChanged?.Invoke(target);
            _beforeTarge = _target;
            _target = target;
        }

        public GameObject GetBeforeTarget()
        {
            if(_beforeTarge != null && !_beforeTarge.activeInHierarchy)
            {
                _beforeTarge = null;
            }
            return _beforeTarge;
        }

        public float AttackCd()
        {
            return attackCD;
        }

        public CombatInfo()
        {
            
        }
    }
}
