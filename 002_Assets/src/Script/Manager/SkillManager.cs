/*
 * Tracks the skills that are running. The GameObject extension methods forward to the shared
 * SkillManager. It wraps each SkillData in a pooled OnRunningSKillData with a new id, indexes that
 * entry by id and by holder object, and starts the skill's async UseSkill without awaiting it.
 * When the skill's task finishes or is cancelled, BeginSkill calls RemoveSkillById, which removes
 * the entry from both indexes and hands it back to ReferencePool. Callers poll JudgeSkillIsOver,
 * which reports true once the id is gone.
 */
using System;
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;
using UnityEngine.Serialization;
using VContainer;

public static class SkillManagerExtension
{
    /// <summary>
    /// Packs the user, the target, the play-state callback and the extra data into one HolderData,
    /// then returns the id of the running skill.
    /// </summary>
    public static int UseSkill(this GameObject user, SkillData skill, GameObject target = null,
     Action<PlayState> onplaying = null, IInterface extraData = null)
    {
        
        return GameEntry.SkillManager.UseSkill(skill, HolderData.Create(user, onplaying, target,extraData));
    }

    /// <summary>
    /// Removal matches on SkillName, which is copied from the SkillData.SkillType string, so the
    /// enum name has to equal that string exactly.
    /// </summary>
    public static void RemoveSkill(this GameObject user, SkillType skillType)
    {
        GameEntry.SkillManager.RemoveSkill(user,skillType.ToString());
    }

    public static void RemoveSkillById(this GameObject user,int skillId)
    {
        // The user argument is ignored here, because removal is by id alone.
        GameEntry.SkillManager.RemoveSkillById(skillId);
    }
}
public abstract class SkillData : ScriptDataBase
{
    public float Duration = 0;
    public int Tick = 0;

    /// <summary>
    /// This string becomes SkillName when the skill starts, and RemoveSkill compares against it.
    /// </summary>
    public string SkillType = "None";
    public string Description="这是一个技能";
    public abstract UniTask UseSkill(CancellationToken cancellationToken,HolderData holderData);
}

public abstract class SkillRunningData :IReference
{
    public virtual void Clear()
    {
    }
}


[CreateAssetMenu(fileName = "SkillManager", menuName = "GARMEROFrame/Manager/SkillManager")]
public class SkillManager : ManagerBase<SkillManager>,ISkillManager
{
    /// <summary>
    /// Running skills are indexed twice, once by id and once by holder, and the removal paths
    /// update both indexes.
    /// </summary>
    private Dictionary<int, OnRunningSKillData> skillsById = new Dictionary<int, OnRunningSKillData>();
    private Dictionary<GameObject, List<OnRunningSKillData>> skillsByHolder =
        new Dictionary<GameObject, List<OnRunningSKillData>>();

    /// <summary>
    /// Every running skill links its own token source to this one token.
    /// </summary>
    CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
    public static SkillManager Instance;

    [SerializeField]
    public Dictionary<string, SkillData> skillTemplates;
    [Inject] public ObjectPoolManager ObjectPoolManager;
    protected override void OnEnable()
    {
        base.OnEnable();
        Instance = this;
    }

    public int UseSkill(SkillData skillData, HolderData skillHolderData)
    {
        var runningSkill = OnRunningSKillData.CreateSKill(skillData);
        skillsById[runningSkill.Id] = runningSkill;

        
        // The first skill used by a holder creates that holder's list.
        if (!skillsByHolder.TryGetValue(skillHolderData.Holder, out var skillDatas))
        {
            skillsByHolder.Add(skillHolderData.Holder, new List<OnRunningSKillData>());
        }
        
        skillsByHolder[skillHolderData.Holder].Add(runningSkill);
        // The skill starts without being awaited. If it completes synchronously, RemoveSkillById
        // runs before this method returns, so the id it returns may already read as over.
        runningSkill.BeginSkill(cancellationTokenSource.Token, skillHolderData, skillData).Forget();
        
        return runningSkill.Id;
    }

    /// <summary>
    /// A skill counts as over once its id is absent, so unknown ids also return true.
    /// </summary>
    public bool JudgeSkillIsOver(int skillId)
    {
        if (skillsById.ContainsKey(skillId))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Returns -1 when skillTemplates has no entry under that name.
    /// </summary>
    public int UseSkill(string skillName, HolderData holderData)
    {
        if (skillTemplates.TryGetValue(skillName, out var skillData))
        {
            return UseSkill(skillData,holderData);
        }

        return -1;

    }


    public void RemoveSkill(GameObject holder, string skillName)
    {
        if (skillsByHolder.TryGetValue(holder, out var runningSkills))
        {
            // The loop runs backwards so that RemoveAt does not shift entries that are still to be
            // checked.
            for (int i = runningSkills.Count - 1; i >= 0; i--)
            {
                if (runningSkills[i].SkillName.Equals(skillName))
                {
                    skillsById.Remove(runningSkills[i].Id);
                    ReferencePool.Release(runningSkills[i]);
                    runningSkills.RemoveAt(i);
                }
            }
        }
    }

    public void RemoveSkillById(int skillId)
    {
        Debug_M.Log($"移除buff:{skillId}");
        if (skillsById.TryGetValue(skillId, out var runningSkill))
        {
            if (skillsByHolder.TryGetValue(runningSkill._SkillHolderData.Holder, out var runningSkills))
            {
                // Ids are unique, so the loop stops at the first match.
                for (int i = 0; i < runningSkills.Count; i++)
                {
                    if (runningSkills[i].Id == skillId)
                    {
                        Debug_M.Log($"移除buff成功:{skillId}");
                        runningSkills.RemoveAt(i);
                        break;
                    }
                }
            }

            // The entry is returned to the pool only after it has been unlinked from its holder's
            // list.
            ReferencePool.Release(runningSkill);
            skillsById.Remove(skillId);
        }
        else
        {
                Debug_M.Log($"移除buff失败，没有找到:{skillId}");

        }
    }

    public void RemoveAllSkill(GameObject holder)
    {
        if (skillsByHolder.TryGetValue(holder, out var runningSkills))
        {
            foreach (var runningSkill in runningSkills)
            {
                skillsById.Remove(runningSkill.Id);
                ReferencePool.Release(runningSkill);
            }
        }

        // runningSkills is null when the holder is unknown. For a known holder, the key stays in
        // the dictionary with an empty list.
        runningSkills?.Clear();
    }

    public void Clear()
    {
        foreach (var holderSkills in skillsByHolder)
        {
            foreach (var runningSkill in holderSkills.Value)
            {
                ReferencePool.Release(runningSkill);
            }
        }

        skillsByHolder.Clear();
        skillsById.Clear();
    }

    public override void Tick()
    {
      
    }

    public override void OnQuitGame()
    {

    }

}
[Serializable]
public class OnRunningSKillData : IReference
{
    public string SkillName;//技能名称
    public int Id;

    public HolderData _SkillHolderData { get; private set; }
    /// <summary>
    /// One static counter serves every instance: the first skill gets 0, the next 1, and so on.
    /// </summary>
    static int SkillID = 0;
    static int GetID(){
        return SkillID++;
    }
    CancellationTokenSource cancellationTokenSource;
    public async UniTask BeginSkill(CancellationToken cancellationToken, HolderData skillHolderData,SkillData skillData)
    {
        if (skillData == null)
        {
            return ;
        }
        _SkillHolderData = skillHolderData;
        // The id is copied before the await because the pooled object may be reused and given a
        // new Id while the skill is still running.
        int id = Id;
        // The linked source lets a skill be cancelled on its own through Clear, or together with
        // the others through the manager's token.
        cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        try
        {
            await skillData.UseSkill(cancellationTokenSource.Token,skillHolderData);
        }
        catch (OperationCanceledException)
        {
            Debug.Log("Task was canceled.");
        }

        // Runs after the skill completes or is cancelled. Any other exception skips this removal.
        GameEntry.SkillManager.RemoveSkillById(id);
        await UniTask.CompletedTask;
    }
    public static OnRunningSKillData CreateSKill(SkillData skillData)
    {
        var data = ReferencePool.Acquire<OnRunningSKillData>();
        data.Id = GetID();
        data.SkillName = skillData?.SkillType;
        return data;
    }

    public void Clear()
    {
        // Cancel runs before Dispose so that a skill still awaiting sees the cancellation.
        cancellationTokenSource?.Cancel();
        cancellationTokenSource?.Dispose();
        cancellationTokenSource = null;
        _SkillHolderData.Release();
        _SkillHolderData = null;
    }
    
}
