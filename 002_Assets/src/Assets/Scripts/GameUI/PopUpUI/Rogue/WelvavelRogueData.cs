/*
 * Tracks one rogue run: experience with curve-based level thresholds, stage level, play time and a
 * table of upgradable skills. Reset rebuilds all of this and sets the static instance, which the
 * static normalized level reads. AddExperience raises the player level and notifies subscribers
 * such as the zombie spawner. Each skill's value comes from a pair of formulas. When a skill
 * reaches max level, its callback removes it from the pool that GetRandomRogueDatas draws cards
 * from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARMERO.GameProgress;
using UnityEngine;
[CreateAssetMenu(fileName = "WelvavelRogueData", menuName = "GameMain/SaveLoad/WelvavelRogueData", order = 1)]
public class WelvavelRogueData : ScriptDataBase
{
  public int currentStageLevel;
  private static WelvavelRogueData _instance;
  private Dictionary<RogueType, RogueSkillData> _rogueDatas;
  private List<RogueSkillData> _randomRogueDatas;
  public int currentPlayerLevel;

  /// <summary>
  /// _fullExp only grows until Reset, while _currentExp goes back to 0 on each level-up.
  /// </summary>
  private int _fullExp;
  private int _currentExp;
  private int _levelUpNeedExp;
  private float _beginPlayTime;

  public int LevelUpMaxNeedExp;
  public AnimationCurve LevelUpNeedExperienceCurve;
  public int MaxPlayerLevel;
  public int MaxStageLevel;
  public int MaxStageCompleteLevel;
  public int BeginStageLevel;
  public static int CurrentPlayerLevel;
  /// <summary>
  /// The guard reads the static mirror, but the value comes from the instance fields. For example,
  /// level 5 with MaxPlayerLevel 50 gives 0.1.
  /// </summary>
  public static float CurrentPlayerLevelNormalized => CurrentPlayerLevel <= 0
    ? 0
    : (float)_instance.currentPlayerLevel / _instance.MaxPlayerLevel;

  public void Reset()
  {
    _instance = this;
    // Arguments are, in order: title, text, coin-cost formula, the formula turning level into a
    // stored value, the formula turning that value into the result, the level-up callback and the
    // max level.
    _rogueDatas = new Dictionary<RogueType, RogueSkillData>()
    {
      {
        RogueType.卡牌数量,
        new RogueSkillData("卡牌", "技能卡牌数量+1", new MultiFormula(8), new MultiFormula(1), new StreightOutFormula(0),
          满级删除, 2)
      },
      {
        RogueType.射击速度,
        new RogueSkillData("射速", "射击速度+30%", new MultiFormula(5), new SelfMultiFormula(0.7f),
          new StreightOutFormula(0), 满级删除, 100)
      },
      {
        RogueType.枪容量,
        new RogueSkillData("扩容", "子弹容量+30%", new MultiFormula(10), new MultiFormula(0.3f), new StreightOutFormula(1), 满级删除,
          100)
      },
      {
        RogueType.减少植物消耗阳光,
        new RogueSkillData("阳光消耗", "植物阳光消耗-20%", new MultiFormula(8), new SelfMultiFormula(0.8f),
          new DiminishingAddFormula(3), 满级删除, 100)
      },
      {
        RogueType.增加移动速度,
        new RogueSkillData("疾走", "移动速度+20%", new MultiFormula(5), new MultiFormula(0.2f), new DiminishingAddFormula(4),
          满级删除, 8)
      },
      {
        RogueType.视野增加,
        new RogueSkillData("远视", "增加视野+15%", new MultiFormula(6), new MultiFormula(0.2f),
          new DiminishingAddFormula(10), 满级删除, 100)
      },
      {
        RogueType.增加射击伤害,
        new RogueSkillData("射击伤害", "子弹和Aoe伤害+30%", new MultiFormula(10), new MultiFormula(0.3f),
          new StreightOutFormula(1), 满级删除, 100)
      },
      {
        RogueType.增加近战伤害,
        new RogueSkillData("近战伤害", "近战伤害+100%", new MultiFormula(10), new MultiFormula(1), new StreightOutFormula(1),
          满级删除, 100)
      },
      {
        RogueType.经验增加,
        new RogueSkillData("经验叠加", "获得的经验+30%", new MultiFormula(10), new MultiFormula(0.3f),
          new StreightOutFormula(0), 满级删除, 100)
      },
    };
    // The draw pool starts as every skill. 满级删除 removes entries from it, while _rogueDatas keeps
    // them all.
    _randomRogueDatas = _rogueDatas.Values.ToList();
    _currentExp = 0;
    _levelUpNeedExp = 0;
    _fullExp = 0;
    currentPlayerLevel = 0;
    CurrentPlayerLevel = 0;
    currentStageLevel = BeginStageLevel;
    // The first threshold is the curve at 0 times LevelUpMaxNeedExp. If that is 0, the first
    // experience gain levels up at once.
    SetLevelUpNeedExp(0);
    _beginPlayTime = Time.unscaledTime;
  }

  private Action<int> _onLevelUpAction;
  private Action<int, int> _onExpChanged;

  public void RegOnLevelUp(Action<int> action, bool onlyOne = true)
  {
    // With onlyOne, removing before adding keeps this delegate registered at most once. Without
    // it, each call adds another invocation.
    if (onlyOne)
    {
      _onLevelUpAction -= action;
      _onLevelUpAction += action;
    }
    else
    {
      _onLevelUpAction += action;
    }
  }

  public void RegOnExpChanged(Action<int, int> action, bool onlyOne = true)
  {
    if (onlyOne)
    {
      _onExpChanged -= action;
      _onExpChanged += action;
    }
    else
    {
      _onExpChanged += action;
    }
  }

  public string GetPlayTimeInfo()
  {
    // Uses unscaled time, so time-scale changes do not slow the clock. For example, 3725 s formats
    // as 01:02:05.
    float elapsedTime = (Time.unscaledTime - _beginPlayTime);
    int hours = Mathf.FloorToInt(elapsedTime / 3600f);
    int minutes = Mathf.FloorToInt((elapsedTime % 3600f) / 60f);
    int seconds = Mathf.FloorToInt(elapsedTime % 60f);

    return $"{hours:D2}:{minutes:D2}:{seconds:D2}";
  }

  public string GetLevelInfo()
  {
    return $"{_currentExp}/{_levelUpNeedExp}";
  }

  public float CurrentStageLevelNormalized()
  {
    return currentStageLevel <= 0 ? 0 : (float)currentStageLevel / MaxStageLevel;
  }

  public List<RogueSkillData> GetAllSkillDatas()
  {
    // Lists only skills that have been learned at least once, including maxed skills already
    // removed from the draw pool.
    return _rogueDatas.Values.Where(p => p.NowLevel > 0).ToList();
  }

  public void AddExperience(int amount)
  {
    var trueGetExp = GetRogueData(RogueType.经验增加);
    // Adds the experience skill's bonus. At skill level 1 the value is 0.3, so 100 becomes 130,
    // and at level 0 it adds nothing.
    amount += (int)(amount * trueGetExp.GetResultValue());
    _currentExp += amount;
    _fullExp += amount;
    // Subscribers get the values from before any level-up in this call.
    _onExpChanged?.Invoke(_currentExp, _levelUpNeedExp);
    if (_currentExp >= _levelUpNeedExp)
    {
      // At most one level is gained per call, and any experience above the threshold is dropped.
      _currentExp = 0;
      currentPlayerLevel += 1;
      CurrentPlayerLevel = currentPlayerLevel;
      _onLevelUpAction?.Invoke(currentPlayerLevel);
      SetLevelUpNeedExp(currentPlayerLevel);
    }

    Debug_M.Log($"增加经验:{amount}");
  }

  private void SetLevelUpNeedExp(int nowlevel)
  {
    // For example, with LevelUpMaxNeedExp 1000 and a curve value of 0.2 at level/MaxPlayerLevel,
    // the next level needs 200.
    var ratio = LevelUpNeedExperienceCurve.Evaluate(nowlevel / (float)MaxPlayerLevel);
    _levelUpNeedExp = (int)(ratio * LevelUpMaxNeedExp);
  }

  public RogueSkillData GetRogueData(RogueType rogueType)
  {
    // Lazily builds the table if Reset has not run yet.
    if (_rogueDatas == null)
    {
      Reset();
    }

    return _rogueDatas[rogueType];
  }

  public List<RogueSkillData> GetRandomRogueDatas(int baseCardAmount)
  {
    var cardAmount = baseCardAmount + (int)_rogueDatas[RogueType.卡牌数量].GetResultValue();
    // Ordering by new GUIDs shuffles the pool before taking cardAmount entries.
    var take = _randomRogueDatas.OrderBy(x => Guid.NewGuid()).Take(cardAmount).ToList();
    // If the pool is too small, one already-drawn card is repeated, so the list grows by at most
    // one.
    if (take.Count < cardAmount)
    {
      take.Add(take[UnityEngine.Random.Range(0, take.Count)]);
    }

    return take;
  }

  /// <summary>
  /// Level-up callback for every skill: once a skill reaches MaxLevel it can no longer be drawn.
  /// </summary>
  void 满级删除(RogueSkillData rogueSkillData)
  {
    if (rogueSkillData.NowLevel >= rogueSkillData.MaxLevel)
    {
      _randomRogueDatas.Remove(rogueSkillData);
    }
  }
}

public struct DiminishingAddFormula : IFormula
{
  private float _easeValue;

  public DiminishingAddFormula(float easeValue)
  {
    _easeValue = easeValue;
  }

  public float GetResult(float level)
  {
    // Grows by the logarithm of (level + 1) in base _easeValue. Level 0 gives 1, and with base 4,
    // level 3 gives 2.
    return 1 + Mathf.Log(level + 1, _easeValue);
  }
}

public struct StreightOutFormula : IFormula
{
  private float _baseValue;

  public StreightOutFormula(float baseValue)
  {
    _baseValue = baseValue;
  }

  public float GetResult(float level)
  {
    // Offsets the input. With base 0, a stored value of 0.49 is returned unchanged.
    return level + _baseValue;
  }
}

public struct MultiFormula : IFormula
{
  private float _multi;

  public MultiFormula(float multi)
  {
    _multi = multi;
  }

  public float GetResult(float level)
  {
    // Linear scaling. For example, a multiplier of 5 at level 2 costs 10 coins.
    return level * _multi;
  }
}

public struct SelfMultiFormula : IFormula
{
  private float _persent;

  public SelfMultiFormula(float persent)
  {
    _persent = persent;
  }

  public float GetResult(float level)
  {
    // Multiplies _persent in once per whole step of level, rounding up for fractions, so 0.7 at
    // level 2 gives 0.49 and level 0 gives 1.
    float result = 1;
    for (int i = 0; i < level; i++)
    {
      result *= _persent;
    }

    return result;
  }
}

public class RogueSkillData
{
  public string Title;
  public string Info;
  private Action<RogueSkillData> _onlevelUpAction;
  /// <summary>
  /// The set formula turns NowLevel into _skillValue, and the get formula turns _skillValue into
  /// the value that callers use.
  /// </summary>
  private IFormula _getSkillValueFormula;
  private IFormula _setSkillValueFormula;
  private IFormula _needCoinFormla;
  private float _skillValue;
  public float NowSkillValue => GetResultValue();
  public int NowLevel { get; private set; }
  public int MaxLevel { get; private set; }
  /// <summary>
  /// The coin cost is evaluated at the current level, before the level-up it pays for.
  /// </summary>
  public int NeedCoin => (int)_needCoinFormla.GetResult(NowLevel);

  public RogueSkillData(string title, string info, IFormula needCoinFormula, IFormula setSkillValueFormula,
    IFormula getSkillValueFormula, Action<RogueSkillData> onlevelUpAction, int maxLevel)
  {
    _onlevelUpAction = onlevelUpAction;
    Info = info;
    NowLevel = 0;
    MaxLevel = maxLevel;
    Title = title;
    _setSkillValueFormula = setSkillValueFormula;
    _getSkillValueFormula = getSkillValueFormula;
    _needCoinFormla = needCoinFormula;
    _skillValue = _setSkillValueFormula.GetResult(NowLevel);
  }

  public float GetResultValue()
  {
    return _getSkillValueFormula.GetResult(_skillValue);
  }

  /// <summary>
  /// Does not check MaxLevel itself. The callback runs with the new level before _skillValue is
  /// recomputed.
  /// </summary>
  public int LevelUp()
  {
    NowLevel += 1;
    _onlevelUpAction?.Invoke(this);
    _skillValue = _setSkillValueFormula.GetResult(NowLevel);
    return NowLevel;
  }
}
