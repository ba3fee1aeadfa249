/*
 * Trigger volume that, when a collider enters, raises OnTrigger and optionally spawns from each
 * LogicSpawner found among its children, staggered over time. The spawner list is built once in
 * Awake, so spawners added later are not used. The box collider is disabled afterwards, so the
 * trigger fires once.
 */
using System.Collections.Generic;
using GARMERO.Frame;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Events;


//关卡可能出现 移动生成怪物
[RequireComponent(typeof(BoxCollider))]
public class TriggerSpawn:MonoBehaviour
{
    [ReadOnly]
    public string Tip = "当玩家进入这个触发器就可以触发事件";
    
    public UnityEvent OnTrigger;

    public bool AutoSpawnChild=true;

    private List<LogicSpawner> childs;


    private void Awake()
    {
        childs = new List<LogicSpawner>();
        // Only transforms returned by this helper with depth 1 are checked; those without a
        // LogicSpawner are skipped.
        foreach (var transform in  MyTools.GetChildrenByDeep(this.transform,1))
        {
            LogicSpawner logicSpawner = transform.GetComponent<LogicSpawner>();
            if (logicSpawner!=null)
            {
                childs.Add(logicSpawner);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Raised for any entering collider, whatever AutoSpawnChild is set to.
        OnTrigger?.Invoke();
        int  index = 1;
       if (AutoSpawnChild)
       {
           foreach (var child in childs)
           {
               // The index starts at 1, so three spawners fire at 0.2s, 0.4s and 0.6s.
               TimeLineManager.AddTimingAction((0.2f*index),(TimeAction info)=>
               {
                   child.SpawnEntity();
               }, null, null, false);
               index += 1;
           }
       }             

        (this.GetComponent<BoxCollider>()).enabled = false;
    }
}
