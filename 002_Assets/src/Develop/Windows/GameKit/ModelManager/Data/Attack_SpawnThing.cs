/*
 * Performs a spawn attack: after a sun check, it drops one cost item per unit of cost at the
 * holder, then spawns the configured item and starts its boom with the holder.
 */
using GARMERO.Combat;
using GARMERO.Frame;
using GARMERO.Item;
using UnityEngine;
using VContainer;

[CreateAssetMenu(fileName = "Attack_SpawnThing", menuName = "GameMain/Weapon/Attack/Attack_SpawnThing", order = 1)]
public class Attack_SpawnThing : AttackData<Attack_SpawnThing>, IFlowerSkill
{
    public LogicSpawner.SpawnType SpawnType;
    public ItemData SpawnThing;
    public ItemData CostSun;
    public int CostAmount = 1;

    [Inject]
    WelvavelRogueData _welvavelRogueData;

    public override void AttackStart()
    {
        base.AttackStart();
        int costAmount = SelfData.CostAmount;
        if (holder.ToolCombat().GetCampType() == CampType.Player)
            costAmount = (int)(costAmount * SelfData._welvavelRogueData.GetRogueData(RogueType.减少植物消耗阳光).GetResultValue());
        // Truncation can yield zero (for example, cost 1 × 0.5 gives 0), which the clamp raises to
        // 1.
        costAmount = Mathf.Clamp(costAmount, 1, 100000);
        // base.AttackStart has already run, so the base attack still happens when sun is short.
        if (RoleData.Player.GetSunData().Value - costAmount < 0)
            return;
        for (int i = 0; i < costAmount; i++)
            SelfData.CostSun.CreateGroundItem(holder.transform.position);

        GameObject go = null;
        if (SelfData.SpawnType == LogicSpawner.SpawnType.GroundItem)
            go = SelfData.SpawnThing.CreateGroundItem(HoldPointTra.position);
        else
            go = SelfData.SpawnThing.CreateLogicGo(HoldPointTra.position);

        // The spawned object is expected to carry Logic_BoomBase.
        go.GetComponent_C<Logic_BoomBase>(null).BeginBoom(holder);
    }

    public void UseFlower()
    {
        AttackStart();
    }
}
