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
    public static int UseSkill(this GameObject user, SkillData skill, GameObject target = null,
     Action<PlayState> onplaying = null, IInterface extraData = null)
    {
        
        return GameEntry.SkillManager.UseSkill(skill, HolderData.Create(user, onplaying, target,extraData));
    }

    public static void RemoveSkill(this GameObject user, SkillType skillType)
    {
        GameEntry.SkillManager.RemoveSkill(user,skillType.ToString());
    }

    public static void RemoveSkillById(this GameObject user,int skillId)
    {
        GameEntry.SkillManager.RemoveSkillById(skillId);
    }
}
public abstract class SkillData : ScriptDataBase
{
    public float Duration = 0;
    public int Tick = 0;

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
    private Dictionary<int, OnRunningSKillData> skillsById = new Dictionary<int, OnRunningSKillData>();
    private Dictionary<GameObject, List<OnRunningSKillData>> skillsByInstanceId =
        new Dictionary<GameObject, List<OnRunningSKillData>>();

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
        var buffData = OnRunningSKillData.CreateSKill(skillData);
        skillsById[buffData.Id] = buffData;

        
        if (!skillsByInstanceId.TryGetValue(skillHolderData.Holder, out var skillDatas))
        {
            skillsByInstanceId.Add(skillHolderData.Holder, new List<OnRunningSKillData>());
        }
        
        skillsByInstanceId[skillHolderData.Holder].Add(buffData);
        buffData.BeginSkill(cancellationTokenSource.Token, skillHolderData, skillData).Forget();
        
        return buffData.Id;
    }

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

    public int UseSkill(string skillName, HolderData holderData)
    {
        if (skillTemplates.TryGetValue(skillName, out var buffData))
        {
            return UseSkill(buffData,holderData);
        }

        return -1;

    }


    public void RemoveSkill(GameObject instanceId, string skillName)
    {
        if (skillsByInstanceId.TryGetValue(instanceId, out var buffDatas))
        {
            for (int i = buffDatas.Count - 1; i >= 0; i--)
            {
                if (buffDatas[i].SkillName.Equals(skillName))
                {
                    skillsById.Remove(buffDatas[i].Id);
                    ReferencePool.Release(buffDatas[i]);
                    buffDatas.RemoveAt(i);
                }
            }
        }
    }

    public void RemoveSkillById(int skillId)
    {
        Debug_M.Log($"移除buff:{skillId}");
        if (skillsById.TryGetValue(skillId, out var buffData))
        {
            if (skillsByInstanceId.TryGetValue(buffData._SkillHolderData.Holder, out var buffDatas))
            {
                for (int i = 0; i < buffDatas.Count; i++)
                {
                    if (buffDatas[i].Id == skillId)
                    {
                        Debug_M.Log($"移除buff成功:{skillId}");
                        buffDatas.RemoveAt(i);
                        break;
                    }
                }
            }

            ReferencePool.Release(buffData);
            skillsById.Remove(skillId);
        }
        else
        {
                Debug_M.Log($"移除buff失败，没有找到:{skillId}");

        }
    }

    public void RemoveAllSkill(GameObject instanceId)
    {
        if (skillsByInstanceId.TryGetValue(instanceId, out var buffDatas))
        {
            foreach (var buffData in buffDatas)
            {
                skillsById.Remove(buffData.Id);
                ReferencePool.Release(buffData);
            }
        }

        buffDatas?.Clear();
    }

    public void Clear()
    {
        foreach (var buffDatas in skillsByInstanceId)
        {
            foreach (var buffData in buffDatas.Value)
            {
                ReferencePool.Release(buffData);
            }
        }

        skillsByInstanceId.Clear();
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
    static int SkillID = 0;
    static int GetID(){
        return SkillID++;
    }
    CancellationTokenSource cancellationTokenSource;
    public async UniTask BeginSkill(CancellationToken cancellationToken, HolderData skillHolderHolderData,SkillData skillData)
    {
        if (skillData == null)
        {
            return ;
        }
        _SkillHolderData = skillHolderHolderData;
        int id = Id;
        cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        try
        {
            await skillData.UseSkill(cancellationTokenSource.Token,skillHolderHolderData);
        }
        catch (OperationCanceledException)
        {
            Debug.Log("Task was canceled.");
        }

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
        cancellationTokenSource?.Cancel();
        cancellationTokenSource?.Dispose();
        cancellationTokenSource = null;
        _SkillHolderData.Release();
        _SkillHolderData = null;
    }
    
}
