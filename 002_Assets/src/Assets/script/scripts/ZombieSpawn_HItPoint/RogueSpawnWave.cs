/*
 * Spawns zombies for a rogue-mode wave. Entering the scene subscribes OnBeginWave to the event
 * manager's wave-begin event, and each wave-begin plays an optional effect and starts an async
 * loop. For SpawnDuration seconds, that loop waits for Interval to pass and then, while the alive
 * count is under MaxAliveAmount, picks a zombie entry by weight and spawns it. Weights are lambdas
 * built in Awake and evaluated at pick time against the current normalized level, so the odds
 * shift as the level rises. Each zombie is placed, given extra health, buffs and equipment, and
 * can drop items on death, which also lowers the alive count; scene exit unsubscribes and cancels
 * the running loop.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class RogueSpawnWave : MonoBehaviour, ISceneExit, ISceneEnter
{
    public RogueSpawnZombieDataCollect RogueSpawnZombieDataCollect;
    public ZombieSpawnWaveData SetZombieSpawnWaveData;
    public Vector2 SpawnRandom_X;
    public Vector2 SpawnRandom_Y;
    public Vector2 SpawnRandom_Z;

    private CancellationTokenSource spawnCancellationTokenSource;

    private Func<float>[] zombieWeights;


    public int SpawedAwmount = 0;
    public int CurrentAliveAmount = 0;

    public Vector3 SpawnOffset;

    private Transform player = null;

    public BuffData[] AppendBuff;
    public ItemEquipment[] AppendEquipment;

    public ItemData[] DieDropThing;

    private void Awake()
    {
        // One weight function per spawn entry, in the same order as WillSpawnRogueZombieDatas, so
        // the index returned by the weighted pick can index that array directly.
        zombieWeights = new Func<float>[SetZombieSpawnWaveData.WillSpawnRogueZombieDatas.Length];
        for (var i = 0; i < SetZombieSpawnWaveData.WillSpawnRogueZombieDatas.Length; i++)
        {
            var index = i; // 方法中用局部拷贝过一遍，解决闭包只会最后取值的问题
            // Evaluated on each pick, not here: a curve value of 0.5 at the current level with
            // MaxWeight 10 gives a weight of 5.
            zombieWeights[i] = () => SetZombieSpawnWaveData.WillSpawnRogueZombieDatas[index].WeightCurve.Evaluate(WelvavelRogue.CurrentLevelNormalized)* SetZombieSpawnWaveData.WillSpawnRogueZombieDatas[index].MaxWeight;
        }
    }


    public void OnSceneEnter(SceneType sceneType)
    {
        ManagerBase<EventManager>.Instance.SubRogueWaveBegin(OnBeginWave);
    }

    public void OnSceneExit()
    {
        ManagerBase<EventManager>.Instance.UnSubRogueWaveBegin(OnBeginWave);

        // Exiting before any wave has begun leaves the source null, so there is nothing to cancel.
        if (spawnCancellationTokenSource == null)
        {
            return;
        }

        // Cancelling ends the running spawn loop at its next frame wait or loop check.
        spawnCancellationTokenSource.Cancel();
        spawnCancellationTokenSource = null;
    }


    private void OnBeginWave()
    {
        hugeWaveFx?.PlayFx();
        // Runs without awaiting; each wave-begin creates a new token source at the start of
        // StartSpawning, so exit cancels only the most recently started loop.
        StartSpawning().Forget();
    }


    [SerializeField] private FxData hugeWaveFx = null;
    
    
    private async UniTaskVoid StartSpawning()
    {
        spawnCancellationTokenSource = new CancellationTokenSource();


        // beforeSawpnTime marks the last interval tick, while beginTime fixes the wave start for
        // the duration check.
        var beforeSawpnTime = Time.time;
        var beginTime = Time.time;
        Debug_M.Log("StartSpawning1");
        while ((Time.time - beginTime < SetZombieSpawnWaveData.SpawnDuration) &&
               (!spawnCancellationTokenSource.IsCancellationRequested))
        {
            Debug_M.Log("StartSpawning2");
            // Checks once per Update frame: with Interval 0.5, the first spawn lands on the first
            // frame past 0.5 s (say 0.52 s), and the next interval counts from that frame.
            await UniTask.Yield(PlayerLoopTiming.Update, spawnCancellationTokenSource.Token);
            if (Time.time - beforeSawpnTime > SetZombieSpawnWaveData.Interval)
            {
                beforeSawpnTime = Time.time;
                // When the cap is reached, the interval is still used up, so the next attempt
                // waits a full Interval.
                if (CurrentAliveAmount < SetZombieSpawnWaveData.MaxAliveAmount)
                {
                    // The seed is the tick count modulo 100,000,000; it is at most 99,999,999, so
                    // the cast to int cannot overflow.
                    var randomNumber = MyMath.GetRandomFromWeights((int)(DateTime.Now.Ticks % 100000000L), zombieWeights);
                    SpawnZombie(SetZombieSpawnWaveData.WillSpawnRogueZombieDatas[randomNumber]);

                    CurrentAliveAmount += 1;
                    SpawedAwmount += 1;
                }
            }
        }
    }

    private void SpawnZombie(SpawnRogueZombieData spawnData)
    {
        // Each Vector2 holds min in x and max in y for its axis.
        var RandomSpawnOffset = new Vector3(Random.Range(SpawnRandom_X.x, SpawnRandom_X.y), Random.Range(SpawnRandom_Y.x, SpawnRandom_Y.y),
            Random.Range(SpawnRandom_Z.x, SpawnRandom_Z.y));

        RandomSpawnOffset += transform.position;
        // The position is this transform plus the random offset plus SpawnOffset, then passed to
        // ClampPos with the camera view size, the player position and 4f; the factory also takes
        // the zombie id and the rogue level.
        GameObject zombieGo =
            RogueSpawnZombieDataCollect.GetRogueSpawnZombie(spawnData.ZombieId, WelvavelRogue.RogueLevel, UtilityCamera.ClampPos(
                RandomSpawnOffset + SpawnOffset, LogicSingleton<Logic_Camera>.Instance.GetCameraViewSize(),
                LogicSingleton<Logic_Player>.Instance.transform.position, 4f));


        // Curve at the normalized player level scales AddHealthMax: curve 0.25 with AddHealthMax
        // 200 adds 50 health, and the int cast truncates any fraction.
        var addhealth = AddHealthCurve.Evaluate(WelvavelRogueData.CurrentPlayerLevelNormalized);
        zombieGo.GetComponent_C<UnitZombieControl>().AddLimbHealth(addhealth, AddHealthMax);
        zombieGo.GetComponent_C<UnitBattleHealth>().AddHealth((int)(addhealth * AddHealthMax));

        zombieGo.AddBuffs(AppendBuff);
        // Equipment is given only if the zombie implements the receiver; each item is created at
        // the zombie's position.
        if (zombieGo.TryGetInterface<IReceive<ActiveItemData>>(out var zombieReceive))
        {
            foreach (var appendItem in AppendEquipment)
            {
                zombieReceive.Receive(appendItem.CreateActiveItemData(zombieGo.transform.position));
            }
        }


        // DropThing is attached only when a drop list is assigned.
        if (DieDropThing != null)
        {
            if (zombieGo.TryGetInterface<IDieAble>(out var die))
            {
                die.OnDie += DropThing;
            }
        }

        Debug_M.Log("SpawnZombie:" + zombieGo.name);
    }

    /// <summary>
    /// Creates every listed item at the killing hit point, then frees one alive slot so the loop
    /// can spawn again.
    /// </summary>
    private void DropThing(DamageInfo damageInfo)
    {
        foreach (var itemData in DieDropThing)
        {
            itemData.CreateGroundItem(damageInfo.hitpoint);
        }

        CurrentAliveAmount -= 1;
    }

    /// <summary>
    /// Drawn only while selected; marks the base spawn point before the random offset.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        if (SetZombieSpawnWaveData == null)
        {
            return;
        }


        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position + SpawnOffset, 0.2f);
    }

    /// <summary>
    /// X is the normalized player level; Y is the fraction of AddHealthMax added to each zombie.
    /// </summary>
    [SerializeField] public AnimationCurve AddHealthCurve;
    public int AddHealthMax;
}
