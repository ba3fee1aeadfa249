/*
 * Spawns level-scaled zombies and their gear from designer data, and wires each zombie's death to
 * item drops and player experience. Reset must run first: it builds the ID lookups, caches the
 * equipment-combination weights and registers LevelUp with the injected rogue data.
 * GetRogueSpawnZombie then creates the unit and raises its health and speed by level. It may roll
 * a weighted equipment combination and hooks OnDie to drop items and award experience. All the
 * helpers read the shared _currentlevel fraction, which each spawn or equipment call rewrites.
 */
using Welvavel;
using System.Collections.Generic;
using System.Linq;
using GARMERO.GameProgress;
using UnityEngine;
using VContainer;
[CreateAssetMenu(fileName = "RogueSpawnZombieDataCollect", menuName = "GameMain/RogueSpawnZombieDataCollect", order = 1)]
public class RogueSpawnZombieDataCollect : ScriptDataBase
{
  /// <summary>
  /// Designer-edited lists. Reset turns both into lookups keyed by ID, and ToDictionary throws if
  /// two entries share an ID.
  /// </summary>
  public List<RogueSpawnZombieData> RogueSpawnZombieDatas;
  public List<RogueEquipmentsCombine> EquipmentsCombines_;

  private Dictionary<int, RogueSpawnZombieData> RogueSpawnZombieDatasDic;
  private Dictionary<int, RogueEquipmentsCombine> EquipmentsCombinesDic;
  /// <summary>
  /// Indexed directly by equipment asset and by drop item, so any key missing here throws
  /// KeyNotFoundException at spawn or death time.
  /// </summary>
  public Dictionary<GARMERO.Item.ItemEquipment, RogueSpawnEquipMent> RogueSpawnEquipMents_;
  public Dictionary<GARMERO.Item.ItemData, RogueDropData> RogueDropDatas;

  [Inject] private WelvavelRogueData _welvavelRogueData;
  [Inject] private MessagePipe.IPublisher<OnBeginSelectRogueSkill> _selectSkill;
  /// <summary>
  /// Level fraction used by every curve Evaluate: (level - 1) clamped to 0..1000 and then scaled by
  /// 0.01, so level 1 gives 0 and level 51 gives 0.5. Death callbacks read whatever value it holds
  /// when they fire.
  /// </summary>
  private float _currentlevel;
  /// <summary>
  /// Player's IDieAble, looked up on the first zombie death and cleared by Reset so it is fetched
  /// again.
  /// </summary>
  private IDieAble dieAble;

  public void Reset()
  {
    RogueSpawnZombieDatasDic = RogueSpawnZombieDatas.ToDictionary(p => p.ID, p => p);
    EquipmentsCombinesDic = EquipmentsCombines_.ToDictionary(p => p.ID, p => p);
    // Iterating a copy of the keys lets the loop assign dictionary entries without touching the
    // collection being enumerated.
    foreach (var i in RogueSpawnZombieDatasDic.Keys.ToList())
    {
      var rogueSpawnZombieData = RogueSpawnZombieDatasDic[i];
      if (rogueSpawnZombieData.EquipmentCombineIDs != null && rogueSpawnZombieData.EquipmentCombineIDs.Length > 0)
      {
        // Builds a weights array parallel to EquipmentCombineIDs, so the index picked from the
        // weights maps straight back to an ID.
        rogueSpawnZombieData.EquipmentCombineWeights =
          rogueSpawnZombieData.EquipmentCombineIDs.Select(p => p.Weight).ToArray();

        // The write-back keeps the new weights when the entry is a value type.
        RogueSpawnZombieDatasDic[i] = rogueSpawnZombieData;
      }
    }

    // With onlyOne true, LevelUp is removed before it is added, so calling Reset again does not
    // register it twice.
    _welvavelRogueData.RegOnLevelUp(LevelUp, true);
    dieAble = null;
  }

  public GameObject GetRogueSpawnZombie(int spawnZombieID, int level, Vector3 pos)
  {
    // A negative ID, an unknown ID or a missing prefab all return null without spawning anything.
    if (spawnZombieID < 0)
    {
      return null;
    }


    if (RogueSpawnZombieDatasDic.TryGetValue(spawnZombieID, out RogueSpawnZombieData rogueSpawnZombieData))
    {
      if (rogueSpawnZombieData.WillSpawnZombie == null)
      {
        return null;
      }


      var zombie = rogueSpawnZombieData.WillSpawnZombie.CreateLogicGo(pos);
      _currentlevel =
        Mathf.Clamp(level - 1, 0, 1000) * 0.01f;
      AddHealth(zombie, rogueSpawnZombieData.HealthAddCurve, rogueSpawnZombieData.HealthAddMax);
      AddSpeed(zombie, rogueSpawnZombieData.SpeedScaleAddCurve, rogueSpawnZombieData.SpeedScaleAddMax);
      int equipExp = 0;
      if (zombie != null)
      {
        if (rogueSpawnZombieData.EquipmentCombineIDs != null && rogueSpawnZombieData.EquipmentCombineIDs.Length > 0)
        {
          // Draws an int in 0..9999 (the upper bound is exclusive) to pick one combination by
          // weight.
          var index = MyMath.GetRandomFromWeights(UnityEngine.Random.Range(0, 10000),
            rogueSpawnZombieData.EquipmentCombineWeights);
          var combind = rogueSpawnZombieData.EquipmentCombineIDs[index].Id;
          // Every combination ID referenced by spawn data must exist in EquipmentsCombinesDic, or
          // this indexer throws.
          var equipmentsCombine = EquipmentsCombinesDic[combind];
          //概率生成组合装备
          var probilty = equipmentsCombine.CombinProbility.Evaluate(_currentlevel);
          if (UnityEngine.Random.Range(0f, 1f) <= probilty)
          {
            // The combination's experience bonus is only earned when the combination roll
            // succeeds. It is added to the kill experience later.
            equipExp += (int)(equipmentsCombine.MaxAddExp * equipmentsCombine.AddExpCurve.Evaluate(_currentlevel));
            // Each piece rolls on its own, so a zombie may get none, some or all of the pieces.
            for (int i = 0; i < equipmentsCombine.Spawns.Length; i++)
            {
              RogueEquipmentSpawnProbilty equipmentSpawnProbilty = equipmentsCombine.Spawns[i];
              var equipProbilty = equipmentSpawnProbilty.EquipmentProbility.Evaluate(_currentlevel);
              if (UnityEngine.Random.Range(0f, 1f) < equipProbilty)
              {
                var equip = GetRogueSpawnEquipment(equipmentSpawnProbilty.Equipment, WelvavelRogue.RogueLevel);
                // A piece the zombie refuses to equip goes back to the logic pool instead of being
                // left in the scene.
                if (equip != null && zombie.ToolRole().EquipEquipment(equip) == false)
                {
                  equip.BackToLogicPool();
                }
              }
            }
          }
        }

        zombie.AddBuffs(rogueSpawnZombieData.AddBuffs);
        zombie.GetComponent_C<UnitActiveShowHide>()?.Disable();
        if (zombie.TryGetInterface<IDieAble>(out var zombieDieAble))
        {
          // The closure captures this spawn's data and equipExp, so every zombie pays out its own
          // rewards.
          zombieDieAble.OnDie += damageInfo =>
          {
            if (rogueSpawnZombieData.DropDatas != null && rogueSpawnZombieData.DropDatas.Length > 0)
            {
              for (int i = 0; i < rogueSpawnZombieData.DropDatas.Length; i++)
              {
                var dropItem = rogueSpawnZombieData.DropDatas[i];
                var dropData = RogueDropDatas[dropItem];
                if (UnityEngine.Random.Range(0f, 1f) <= dropData.DropProbility.Evaluate(_currentlevel))
                {
                  // The drop curve scales MaxSpawnAmount. Because the loop runs while j <
                  // dropAmount, a value of 2.3 spawns 3 items.
                  var dropAmount = dropData.DropAmount.Evaluate(_currentlevel) * dropData.MaxSpawnAmount;
                  for (int j = 0; j < dropAmount; j++)
                  {
                    // Each drop is delayed by 0.1 s times its index, so the items appear one after
                    // another rather than all at once.
                    TimeLineManager.AddTimingAction(0.1f * j, _ =>
                    {
                      dropItem.CreateGroundItem(damageInfo.vicitim.transform.position)
                        .GetComponent_C<Logic_BoomBase>().BeginBoom(damageInfo.vicitim);
                    });
                  }
                }
              }
            }

            if (dieAble == null)
            {
              dieAble = LogicSingleton<Logic_Player>.GO.GetInterface<IDieAble>();
            }

            // Kill experience is only granted while the player is alive. For example, ExpCur 0.5
            // with MaxAddExp 20 plus equipExp 5 adds 15.
            if (!dieAble.IsDie)
            {
              _welvavelRogueData.AddExperience(equipExp +
                                           (int)(rogueSpawnZombieData.ExpCur.Evaluate(_currentlevel) *
                                                 rogueSpawnZombieData.MaxAddExp));
            }
          };
        }
      }

      return zombie;
    }

    return null;
  }

  /// <summary>
  /// The level argument is unused. Every level-up publishes a request to open skill selection.
  /// </summary>
  private void LevelUp(int level)
  {
    _selectSkill.Publish(new OnBeginSelectRogueSkill(""));
  }

  public GameObject GetRogueSpawnEquipment(GARMERO.Item.ItemEquipment spawnd, int level)
  {
    var rogueSpawnEquipMent = RogueSpawnEquipMents_[spawnd];
    var equipment = spawnd.CreateLogicGo();
    // Rewrites the shared level fraction from the caller's level, with the same clamp and scale as
    // zombie spawns.
    _currentlevel = Mathf.Clamp(level - 1, 0, 1000) * 0.01f;
    Debug_M.Log("装备 注册增加血量");
    AddEquipmentHealth(equipment, rogueSpawnEquipMent.HealthAddCurve, rogueSpawnEquipMent.HealthAddMax);

    return equipment;
  }

  private void AddEquipmentHealth(GameObject equipment, AnimationCurve curve, float max)
  {
    var healthAdd = curve.Evaluate(_currentlevel);
    // The curve value is computed now and captured, but the health is only added when the item is
    // equipped.
    equipment.GetInterface<IEquipAble>().OnEquip += (a, b) =>
    {
      var uhb = equipment.GetComponent_C<UnitBattleHealth>();
      // The bonus scales with current health divided by 3000, clamped to 1..20. With 6000 health
      // the factor is 2, and below 3000 it stays 1.
      var hadd = healthAdd * max * Mathf.Clamp(uhb.CurrentHealth.Value / 3000, 1, 20);
      uhb.CurrentHealth.Value += (int)hadd;
      // Max health is set to the boosted current health, so after the boost the unit starts at
      // full health.
      uhb.MaxHealth = uhb.CurrentHealth.Value;
    };

    equipment.GetComponent_C<UnitActiveShowHide>().Disable();
  }

  private void AddHealth(GameObject zombie, AnimationCurve curve, float max)
  {
    var healthHadd = curve.Evaluate(_currentlevel);
    // Limbs get their share through UnitZombieControl, and the body gets the same clamped-factor
    // bonus as equipment.
    zombie.GetComponent_C<UnitZombieControl>().AddLimbHealth(healthHadd, max);
    var bodyHealth = zombie.GetComponent_C<UnitBattleHealth>();
    var hadd = healthHadd * max * Mathf.Clamp(bodyHealth.CurrentHealth.Value / 3000, 1, 20);
    bodyHealth.CurrentHealth.Value += (int)hadd;
    bodyHealth.MaxHealth = bodyHealth.CurrentHealth.Value;
    Debug_M.Log($"Add Health:{hadd}");
  }

  private void AddSpeed(GameObject zombie, AnimationCurve curve, float max)
  {
    var speedAdd = curve.Evaluate(_currentlevel) * max;
    // Only one of the walk components gets the bonus: UnitWalkJuren is checked only when there is
    // no UnitWalkEnemy.
    var walkEnemy = zombie.GetComponent_C<UnitWalkEnemy>();
    if (walkEnemy != null)
    {
      walkEnemy.speedScaleAdd += speedAdd;
    }
    else
    {
      var juren = zombie.GetComponent_C<UnitWalkJuren>();
      if (juren != null)
      {
        juren.speedScaleAdd += speedAdd;
      }
    }


    // Swim and fly are checked separately, so a unit that has several of these components gets the
    // speed bonus on each.
    var swim = zombie.GetComponent_C<UnitSwim>();
    if (swim != null)
    {
      swim.speedScaleAdd += speedAdd;
    }

    var fly = zombie.GetComponent_C<UnitFly>();
    if (fly != null)
    {
      fly.speedScaleAdd += speedAdd;
    }

    Debug_M.Log($"Add Speed:{speedAdd}");
  }
}
