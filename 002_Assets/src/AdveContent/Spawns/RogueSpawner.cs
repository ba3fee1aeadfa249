/*
 * Spawns zombies for a WelvavelRogue level, picking each zombie type by weights that follow level
 * progress. OnSceneEnter builds one weight function per Spawns entry and caches the current level.
 * GetSpawnLogic picks an entry and gets a zombie at a randomly offset position. OnSpawnEntity
 * makes every spawned entity lower AliveEnemy when it dies.
 */
using GARMERO.Frame;
using Sirenix.Serialization;
using UnityEngine;

public class RogueSpawner : CharactorSpawner
{
    public RogueSpawnZombieDataCollect RogueSpawnZombieDataCollect;
    public SpawnRogueZombieData[] Spawns;

    public Vector2 Random_X;
    public Vector2 Random_Y;
    public Vector2 Random_Z;

    private WelvavelRogue _welvavelRogue;
    private System.Func<float>[] zombieWeights;

    public override void OnSceneEnter(SceneType sceneType)
    {
        if (Spawns != null && Spawns.Length != 0)
        {
            zombieWeights = new System.Func<float>[Spawns.Length];
            for (int i = 0; i < zombieWeights.Length; i++)
            {
                // The copy j gives each lambda its own index. The for variable i is shared, so
                // capturing it would make every lambda read Spawns.Length.
                int j = i;
                zombieWeights[i] = () =>
                {
                    // This runs at every spawn, so the weight tracks the level. For example, a
                    // curve value of 0.5 with MaxWeight 20 gives a weight of 10.
                    float weight = Spawns[j].WeightCurve.Evaluate(WelvavelRogue.CurrentLevelNormalized) * Spawns[j].MaxWeight;
                    Debug_M.Log(
                        $"WelvavelRogue:{WelvavelRogue.RogueLevel},normalized:{WelvavelRogue.CurrentLevelNormalized},zombieid:{Spawns[j].ZombieId},weight:{weight}");
                    return weight;
                };
            }

            _welvavelRogue = ManagerBase<GARMERO.GameProgress.LevelManager>.Instance.NowLevel as WelvavelRogue;
            _welvavelRogue.AliveEnemy++;
        }


        base.OnSceneEnter(sceneType);
    }

    protected override GameObject GetSpawnLogic()
    {
        if (Spawns == null || Spawns.Length == 0)
        {
            return null;
        }

        Vector3 offset = new Vector3(Random.Range(Random_X.x, Random_X.y), Random.Range(Random_Y.x, Random_Y.y),
            Random.Range(Random_Z.x, Random_Z.y));

        int index = MyMath.GetRandomFromWeights(Random.Range(0, 10000), zombieWeights);
        var go = RogueSpawnZombieDataCollect.GetRogueSpawnZombie(Spawns[index].ZombieId, WelvavelRogue.RogueLevel,
            spawnPos + offset);

        // A null spawn creates no entity that could die, so AliveEnemy is lowered through a timed
        // action instead.
        if (go == null)
        {
            TimeLineManager.AddTimingAction(1, _ => { _welvavelRogue.AliveEnemy--; });
        }

        return go;
    }

    protected override void OnSpawnEntity(GameObject entity)
    {
        base.OnSpawnEntity(entity);

        if (entity == null)
        {
            return;
        }

        entity.GetInterface<IDieAble>().OnDie += (info) => { _welvavelRogue.AliveEnemy--; };
    }
}
