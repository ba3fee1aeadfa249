/*
 * A one-shot trigger volume. The first collider to enter invokes OnTrigger and, if AutoSpawnChild
 * is set, calls SpawnEntity on each LogicSpawner collected in Awake. The trigger then disables its
 * own box collider.
 */
using System.Collections.Generic;
using Unity.Collections;
using GARMERO.Frame;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(BoxCollider))]
public class PlayerWalkInTrigger : MonoBehaviour
{
    [ReadOnly] public string Tip = "当玩家进入这个触发器就可以触发事件";
    public UnityEvent OnTrigger;
    public bool AutoSpawnChild = true;
    private  List<LogicSpawner> childs;

    private void Awake()
    {
        childs = new List<LogicSpawner>();
        // Spawners are gathered only once here, so spawners added later are never spawned.
        foreach (var child in MyTools.GetChildrenByDeep(transform,1))
        {
            var cp = child.GetComponent<LogicSpawner>();
            if (cp != null)
            {
                childs.Add(cp);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        OnTrigger?.Invoke();
        if (AutoSpawnChild)
        {
            foreach (var logicSpawner in childs)
            {
                logicSpawner.SpawnEntity();
            }
        }
        // Disabling the collider stops further trigger events, so the spawning happens only once.
        GetComponent<BoxCollider>().enabled = false;
    }
}
