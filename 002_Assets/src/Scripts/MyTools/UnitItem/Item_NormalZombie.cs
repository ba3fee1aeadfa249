/*
 * A zombie asset that sets up a spawned logic object and handles what it drops on death. It gives
 * the object one random move profile and one random AI entry behavior set from its arrays. It also
 * subscribes DropThing to the object's death event. On death, each drop item spawns at the hit
 * point, staggered through TimeLineManager. Any spawned item with Logic_BoomBase starts exploding
 * against the victim.
 */
using FishNet.Object;
using UnityEngine;

[CreateAssetMenu(fileName = "Item_NormalZombie", menuName = "GameMain/Zombie/Item_NormalZombie", order = 1)]
public class Item_NormalZombie : ItemZombie
{
    public UnitMoveData[] MoveDatas;
    public UnitAiStateMachineData[] AiStateMachine;
    public GARMERO.Item.ItemData[] DropItem;
    public override void OnLogicShow(GameObject willspawnLogic)
    {
        base.OnLogicShow(willspawnLogic);
        if (MoveDatas != null && MoveDatas.Length != 0)
        {
            // Random.Range with ints excludes the upper bound, so the index is 0 to Length-1; a
            // missing UnitWalkEnemy skips the reset.
            willspawnLogic.GetComponent_C<UnitWalkEnemy>()?.ResetData(MoveDatas[Random.Range(0, MoveDatas.Length)]);
        }

        if (AiStateMachine != null && AiStateMachine.Length != 0)
        {
            willspawnLogic.GetComponent_C<UnitAiStateMachine>()
                .ResetData(AiStateMachine[Random.Range(0, AiStateMachine.Length)].EntryBehaviors);
        }

        if (willspawnLogic.TryGetInterface(out IDieAble die))
        {
                // DropThing runs once per OnDie raise.
                die.OnDie+=DropThing;
        }
    }

    private  void DropThing(DamageInfo damageInfo)
    {
        // Each drop's delay grows by 0.01 s, so three drops fire at 0, 0.01 and 0.02.
        float t = 0;
        if (DropItem != null)
        {
            foreach (var drop in DropItem)
            {
                TimeLineManager.AddTimingAction(t,
                    _ =>
                    {
                        var boom = drop.CreateGroundItem(
                            damageInfo.hitpoint).GetComponent_C<Logic_BoomBase>();
                        if (boom != null)
                        {
                            boom.BeginBoom(damageInfo.vicitim);
                        }
                    });
                t += 0.01f;
            }
        }
    }
}
