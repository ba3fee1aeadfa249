/*
 * Central combat service that keeps the camp table, per-object hit cooldowns and the hit pipeline.
 * Initialize must run first, because it builds the camp dictionary and both cooldown dictionaries
 * that every lookup uses. A directional attack casts a ray toward the intended hit point, looking
 * for a nearer body or armor collider, and retargets the damage to it. DoAttack then notifies the
 * victim, gates health changes on the attacker and victim cooldowns, plays impact effects and
 * applies force. Camp changes are pushed to the object and to every item in its weapon and armor
 * slots.
 */
using System.Collections.Generic;
using System.Linq;
using Unity.Collections;
using UnityEngine;
using GARMERO.GameProgress;

namespace GARMERO.Combat
{
    /// <summary>
    /// Cooldown record for one GameObject. PrefAttackTime is the Time.time of its last accepted
    /// hit.
    /// </summary>
    public struct AttackedData
    {
        [HideInInspector]
        public float PrefAttackTime;
        public float AttackCD
        {
            get
            {
                return Time.deltaTime-PrefAttackTime;
            }
        }
    }

    [CreateAssetMenu(fileName = "CombatManager", menuName = "GARMEROFrame/Manager/CombatManager", order = 1)]
    public class CombatManager : ManagerBase<CombatManager>
    {
        public LayerMask GroundLayerMask;

        public LayerMask ItemLayerMask;

        public readonly float GetAttackMaxForce = 100;

        public readonly float StrenthScale = 100;

        [SerializeField]
        private CampData[] gameCampDatas;

        private Dictionary<CampType, CampData> _gameCampDatasDic;

        /// <summary>
        /// Keyed by the GameObject itself. Entries are added on the first check, and this
        /// dictionary is cleared only on scene entry.
        /// </summary>
        private Dictionary<GameObject, AttackedData> _victimCdDic;

        /// <summary>
        /// Keyed by the attacker GameObject. Entries are added on the first check and are never
        /// cleared.
        /// </summary>
        private Dictionary<GameObject, AttackedData> _attackerCdDic;

        public readonly float DefaultWoundCD = 0.5f;
        public RayData JudgeArmorRay;
        private NativeArray<CampType> _campTypes;

        public static LayerMask GetGroundLayerMask()
        {
            return Instance.GroundLayerMask;
        } 
        
        public static LayerMask GetItemLayerMask()
        {
            return Instance.ItemLayerMask;
        } 
        
        public override void Initialize()
        {
            base.Initialize();

            // ToDictionary throws if two entries share an AimCampType, so each camp must appear
            // only once in gameCampDatas.
            _gameCampDatasDic = gameCampDatas.ToDictionary(p => p.AimCampType, p => p);
            
            _attackerCdDic = new Dictionary<GameObject, AttackedData>();
            if (Debug_M.IsDebug)
            {
                foreach (var campTypeData  in  _gameCampDatasDic)
                {
                    Debug_M.Log($"_gameCampDatasDic:{campTypeData.Key}");
                    foreach (var tagData in campTypeData.Value.CampTagDatas)
                    {
                        Debug_M.Log($"_gameCampDatasDic Tag:{tagData.Key}");
                    }
                }
            }
            _victimCdDic = new Dictionary<GameObject, AttackedData>();
        }
        
        public CampData GetCampData(CampType campType)
        {
            // The dictionary indexer throws KeyNotFoundException for a camp type that has no
            // entry.
            return _gameCampDatasDic[campType];
        }

        


        /// <summary>
        /// 重制攻击者冷却时间
        /// </summary>
        public void ResetAttackerCd(GameObject attacker)
        {
            // Backdating the stamp by 100 seconds makes the next JudgeAttackerIsCd pass at once,
            // for any attack cooldown under 100 seconds.
            _attackerCdDic[attacker] = new AttackedData()
            {
                PrefAttackTime = Time.time - 100f
            };
        }

        /// <summary>
        /// 受击者是否处于冷却时间
        /// </summary>
        public bool JudgeVictimIsCd(GameObject victim, float? woundCd)
        {
            if (woundCd == null)
                woundCd = DefaultWoundCD;
            // An unseen victim is seeded one second past its cooldown so that its first hit is
            // accepted. Example with woundCd 0.5 at Time.time 10: the seed is 8.5, and 10 - 8.5 =
            // 1.5 ≥ 0.5, so the stamp becomes 10 and false is returned. A second hit at 10.3 gives
            // 0.3 < 0.5 and returns true.
            if (!_victimCdDic.ContainsKey(victim))
            {
                _victimCdDic.Add(victim, new AttackedData()
                {
                    PrefAttackTime = Time.time - woundCd.Value - 1
                });
            }

            if (victim.name.Contains("Armor_IronDoor"))
            {
                Debug_M.Log(" Armor_IronDoor JudgeVictimIsCd:" + 
                            (Time.time - _victimCdDic[victim].PrefAttackTime >=
                             woundCd));
            }

            // An accepted check also records the hit, so this is not a pure query. With any
            // positive cooldown, a second call in the same frame reports the victim as cooling
            // down.
            if (Time.time - _victimCdDic[victim].PrefAttackTime >=
                woundCd)
            {
                _victimCdDic[victim] = new AttackedData()
                {
                    PrefAttackTime = Time.time
                };
                return false;
            }
            Debug_M.Log("无法攻击:" + victim.name + "，正在冷却时间:");
            return true;
        }


        public bool JudgeAttackerIsCd(GameObject attacker)
        {
            
            // The attacker must expose ICombat. Its AttackCd is the minimum gap in seconds between
            // accepted attacks.
            float cd = attacker.GetInterface<ICombat>().AttackCd();
            if (!_attackerCdDic.ContainsKey(attacker))
            {
                _attackerCdDic.Add(attacker, new AttackedData()
                {
                    PrefAttackTime = Time.time - cd - 1
                });
            }

            if (attacker.name.Contains("Armor_IronDoor")   )
            {
                Debug_M.Log(" Armor_IronDoor JudgeAttackerIsCd:" + (
                                (Time.time - _attackerCdDic[attacker].PrefAttackTime >= cd)));
            }

            // As with victims, passing the check stamps the current time, which starts the next
            // cooldown.
            if (Time.time - _attackerCdDic[attacker].PrefAttackTime >= cd)
            {
                _attackerCdDic[attacker] = new AttackedData()
                {
                    PrefAttackTime = Time.time
                };
                return false;
            }
            Debug_M.Log("无法攻击:" + attacker.name + "，正在冷却时间:");
            return true;
        }

        /// <summary>
        /// Collects the layers of every tag of every camp that the given camp may attack,
        /// optionally limited to tags contained in include. Example: camp A may attack B, and B's
        /// Body tag uses layer 8 while its Armor tag uses layer 9. With include Body the result is
        /// 1 &lt;&lt; 8 = 256, and with no include it is 256 | 512 = 768. An unknown camp yields an
        /// empty mask.
        /// </summary>
        public LayerMask GetCanAttackLayer(CampType selfCamptype, CampTag? include = null)
        {
            var result = (LayerMask)0;
            if (_gameCampDatasDic.ContainsKey(selfCamptype))
            {
                CampType canAttackCampTypes = _gameCampDatasDic[selfCamptype].CanAttackCampType;
                foreach (var campTypeData in _gameCampDatasDic)
                {
                    if(canAttackCampTypes.HasFlag(campTypeData.Key))
                    {
                        foreach (var tagData in _gameCampDatasDic[campTypeData.Key].CampTagDatas)
                        {
                            int layerMask = 1 << tagData.Value.Layer;
                            if (include != null && ((CampTag)include).HasFlag(tagData.Key))
                            {
                                result |= layerMask;
                            }
                            else if(include == null)
                            {
                                result |= layerMask;
                            }
                        }
                    }
                }
            }
            // Bit 0 is cleared, so layer 0 is never in the result even if a tag maps to it.
            result &= ~(1 << 0);
            return result;
        }


        public void SetCampType(GameObject gameObject, GameObject campType)
        {
            var attackerInterface = campType.GetInterface<ICampType>();
            if (attackerInterface == null)
                return;
            var controlledInterface = gameObject.GetInterface<ICampType>();
            // Copies the camp of the second object onto the first. Unlike the CampType overload,
            // this leaves equipment unchanged.
            controlledInterface.SetCampType(attackerInterface.CampType);
            controlledInterface.CampType = attackerInterface.CampType;
        }
        
        public void SetCampType(GameObject gameObject,CampType campType)
        {
            if(gameObject == null)
                return;
            gameObject.GetInterface<ICampType>().SetCampType(campType);
            // The object is set first, then each equipped weapon and armor item gets the same
            // camp.
            SetEquipCamp(gameObject, campType);
        }
        public void ResetCampType(GameObject gameObject)
        {
            // ResetCampType with no argument returns the object to its default camp, and the
            // equipment follows that result.
            var resetCampType = gameObject.GetInterface<ICampType>().ResetCampType();
            SetEquipCamp(gameObject, resetCampType);
        }

        public void SetEquipCamp(GameObject equiper, CampType campType)
        {
            if (equiper.TryGetInterface<IWeaponSlots>(out var weaponSlots))
            {
                var allItems = weaponSlots.GetAllItem();
                for (int i = 0; i < allItems.Length; i++)
                {
                    // Empty slots are null and are skipped.
                    if (allItems[i] == null)
                        continue;
                    allItems[i].ToolCombat().SetCampType(campType);
                }
            }

            if (equiper.TryGetInterface<IArmorSlots>(out var armorSlots))
            {
                var allItems = armorSlots.GetAllItem();
                for (int i = 0; i < allItems.Length; i++)
                {
                    if (allItems[i] == null)
                        continue;
                    allItems[i].ToolCombat().SetCampType(campType);
                }
            }
        }




        /// <summary>
        /// 射线检测是否接触到攻击对象
        /// </summary>
        public bool DoDirectionAttack(ref DamageInfo damageInfo,Vector3 origin,BulletImpactRuleData bulletImpactRuleData,
            out  GameObject endHit)
        {
            // Only the body and armor layers of camps the attacker may hit can stop the ray.
            var attackLayerMask = damageInfo.attacker.ToolCombat().GetAttackLayerMask(CampTag.Body | CampTag.Armor);
            Vector3 shootPoint = origin;
            
            // Vector2.Distance ignores z, so the ray length is the planar distance to the intended
            // hit point. Depth is checked per hit by JudgeCanAttack instead.
            float maxDistance = Vector2.Distance(origin, damageInfo.hitpoint);
            var direction = (damageInfo.hitpoint - origin).normalized;

            // Without a nearer hit, the original victim stays the target.
            endHit = damageInfo.vicitim;
            
            //检查是否打到盔甲
            if (JudgeArmorRay.Shoot2DGetNear(shootPoint, out var hitData, attackLayerMask,
                    direction, maxDistance,JudgeCanAttack))
            {
                //射到装甲
                endHit = hitData.HitObj;
                // damageInfo is passed by ref, so after the call the caller sees the redirected
                // victim and hit point.
                damageInfo.vicitim = endHit;
                damageInfo.hitpoint = hitData.HitPoint;
                
            }
            if (endHit != null)
            {
                DoAttack(damageInfo,bulletImpactRuleData);
                return true;
            }
            // Reached only when the ray finds nothing and the original victim is null.
            endHit = null;
            return false;
        }
        
        
        /// <summary>
        /// Every IGetAttackAble on the victim is told of the hit even during cooldowns. Health
        /// changes only when the attacker is off its attack cooldown and the victim is off its
        /// wound cooldown. Force is applied whether or not the victim is attackable.
        /// </summary>
        public void DoAttack(DamageInfo damageInfo,BulletImpactRuleData bulletImpactRuleData = null)
        {
            
            damageInfo.vicitim.TryGetInterfaces<IHealth>(out var healths);
            
            if (damageInfo.vicitim.TryGetInterfaces<IGetAttackAble>(out var list))
            {
                foreach (var getAttackAble in list)
                {
                    getAttackAble.GetAttack(damageInfo);
                }
                if (!JudgeAttackerIsCd(damageInfo.attacker))
                {
                    // If the victim is still recovering, the attacker stamp just taken is undone,
                    // so the blocked hit does not cost the attacker its cooldown.
                    if (JudgeVictimIsCd(damageInfo.vicitim,damageInfo.woundCd))
                    {
                        ResetAttackerCd(damageInfo.attacker);
                    }
                    else
                    {
                        foreach (var health in healths)
                        {
                            
                            health.DoDelta(damageInfo);
                            
                        }
                    }
                }
                // Impact effects play for any attackable victim, including hits that the cooldowns
                // rejected.
                bulletImpactRuleData?.PlayFx_Sound(damageInfo.hitpoint,damageInfo.direction,damageInfo.vicitim.tag);
            }
            if (damageInfo.vicitim.TryGetInterface<GameMain.IGetForceAble>(out var iForceAble))
            {
                iForceAble.GetForce(damageInfo);
            }
        }

        private bool JudgeCanAttack(RaycastHit2D raycastHit2D,Vector3 shootPoint)
        {
            // Used as the ray filter: a hit counts only when its transform and the shoot point are
            // within the depth range that Game25DSetting checks.
            if (Game25DSetting.Instance.IsInDistance_Z(raycastHit2D.transform.position, shootPoint))
            {
                return true;
            }
            Debug_M.Log("JudgeCanAttack不在攻击范围内");
            return false;
        }

        public override void OnEnterScene()
        {
            base.OnEnterScene();
            // Attacker cooldowns carry across scenes, and only victim cooldowns are forgotten.
            _victimCdDic.Clear();
        }

        public override void OnQuitGame()
        {
            // Native arrays are not garbage collected, so the buffer is disposed here when it was
            // allocated.
            if (_campTypes.IsCreated)
                _campTypes.Dispose();
        }
    }
}
