/*
 * Spawns a wave of zombies around this object once the player comes near. Start launches a polling
 * task that waits until the player's horizontal distance falls within SpawnDistacneFromPlayer. It
 * then hands off to a spawning loop that picks zombies by weight each Interval for the wave's
 * SpawnDuration. Both loops share one cancellation source, which OnSceneExit cancels, and
 * CurrentAliveAmount rises per spawn and falls in DropThing against the wave's cap.
 */
using System;
using System.Linq;
using System.Threading;
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class ZombieSpawnInRange : MonoBehaviour, ISceneExit
{
    
    public ZombieSpawnWaveData SetZombieSpawnWaveData;
    public Vector2 SpawnRandom_X;
    public Vector2 SpawnRandom_Y;
    public Vector2 SpawnRandom_Z;
    
    private CancellationTokenSource spawnCancellationTokenSource;

    /// <summary>
    /// Spawn weights in the same order as the wave's WillSpawnZombieDatas, so an index chosen from
    /// them addresses that array.
    /// </summary>
    private float[] Weights;

    public float SpawnDistacneFromPlayer;
    
    public float SpawnOverDistanceFromPlayer;

    public int SpawedAwmount = 0;
    public int CurrentAliveAmount = 0;

    public Vector3 SpawnOffset;

    private Transform player = null;

    public BuffData[] AppendBuff;
    public ItemEquipment[] AppendEquipment;

    public ItemData[] DieDropThing;
    


    private void Awake()
    {
        Weights = SetZombieSpawnWaveData.WillSpawnZombieDatas.Select(p => p.SpawnWeight).ToArray();
    }

    void Start()
    {
        spawnCancellationTokenSource = new CancellationTokenSource();
        JudgePlayerIsClose().Forget();
    }

    /// <summary>
    /// Polls every half second and counts only the x distance, so height differences never hold
    /// back the wave. A cancellation during the delay ends the task with the token's exception, so
    /// StartSpawning is not reached.
    /// </summary>
    public async UniTaskVoid JudgePlayerIsClose()
    {
        while (!spawnCancellationTokenSource.IsCancellationRequested)
        {
            if (player == null)
            {
                if (LogicSingleton<Logic_Player>.GO != null)
                {
                    player = LogicSingleton<Logic_Player>.GO.transform;
                }
            }
            else
            {
                if (MyTools.GetAbs(player.position.x - transform.position.x) <= SpawnDistacneFromPlayer)
                {
                    break;
                }
            }

            await UniTask.Delay(TimeSpan.FromSeconds(0.5), false, PlayerLoopTiming.Update,
                spawnCancellationTokenSource.Token);
        }

        StartSpawning().Forget();
    }


    private async UniTaskVoid StartSpawning()
    {
        
        // The interval timer starts now, so the first spawn comes only after one full Interval;
        // with Interval 2 and SpawnDuration 30 about fifteen attempts fit.
        var intevalTime = Time.time;
        var beginTime = Time.time;
        while ((Time.time - beginTime < SetZombieSpawnWaveData.SpawnDuration) &&
               (!spawnCancellationTokenSource.IsCancellationRequested))
        {
            await UniTask.Yield(PlayerLoopTiming.Update, spawnCancellationTokenSource.Token);

            if (Time.time - intevalTime > SetZombieSpawnWaveData.Interval)
            {
                intevalTime = Time.time;
                var distance = MyTools.GetAbs(player.transform.position.x - transform.position.x);
                // Zombies spawn only while the player stays at least SpawnOverDistanceFromPlayer
                // away; once the player comes closer the loop ends and this wave does not restart.
                if (distance >= SpawnOverDistanceFromPlayer)
                {
                    if (CurrentAliveAmount < SetZombieSpawnWaveData.MaxAliveAmount)
                    {
                        // The seed comes from the clock's ticks reduced below 100000000 so it fits
                        // an int.
                        var randomNumber = MyMath.GetRandomFromWeights((int)(DateTime.Now.Ticks % 100000000L), Weights);
                        SpawnZombie(SetZombieSpawnWaveData.WillSpawnZombieDatas[randomNumber]);

                        CurrentAliveAmount += 1;
                        SpawedAwmount += 1;
                    }
                }
                else if (distance < SpawnOverDistanceFromPlayer)
                {
                    break;
                }
            }
        }
    }

    private void SpawnZombie(SpawnZombieData spawnData)
    {
        // Each axis range uses x as the minimum and y as the maximum.
        var RandomSpawnOffset = new Vector3(Random.Range(SpawnRandom_X.x, SpawnRandom_X.y), Random.Range(SpawnRandom_Y.x, SpawnRandom_Y.y),
            Random.Range(SpawnRandom_Z.x, SpawnRandom_Z.y));

        RandomSpawnOffset += transform.position;
        // The spawn point is this object's position plus the random and fixed offsets, passed
        // through UtilityCamera.ClampPos with the camera view size and player position.
        var zombieGo =
            spawnData.Zombie.CreateLogicGo(UtilityCamera.ClampPos(RandomSpawnOffset + SpawnOffset, LogicSingleton<Logic_Camera>.Instance.GetCameraViewSize(),
                LogicSingleton<Logic_Player>.Instance.transform.position, 4f));


        // Every spawned zombie gets this spawner's buffs and, if it can receive items, one item
        // from each AppendEquipment entry.
        zombieGo.AddBuffs(AppendBuff);
        if (zombieGo.TryGetInterface<IReceive<ActiveItemData>>(out var zombieReceive))
        {
            foreach (var appendItem in AppendEquipment)
            {
                zombieReceive.Receive(appendItem.CreateActiveItemData(zombieGo.transform.position));
            }
        }


        if (DieDropThing != null)
        {
            if (zombieGo.TryGetInterface<IDieAble>(out var die))
            {
                die.OnDie += DropThing;
            }
        }
    }

    /// <summary>
    /// Drops each configured item at the killing hit point, then frees one slot under
    /// MaxAliveAmount.
    /// </summary>
    private void DropThing(DamageInfo damageInfo)
    {
        foreach (var itemData in DieDropThing)
        {
            itemData.CreateGroundItem(damageInfo.hitpoint);
        }

        CurrentAliveAmount -= 1;
    }

    private void OnDrawGizmosSelected()
    {
        if (SetZombieSpawnWaveData == null)
        {
            return;
        }

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, SpawnDistacneFromPlayer);

        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, SpawnOverDistanceFromPlayer);


        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position + SpawnOffset, 0.2f);
    }

    /// <summary>
    /// Nulling the source after cancelling makes a repeated call return early.
    /// </summary>
    public void OnSceneExit()
    {
        if (spawnCancellationTokenSource == null)
        {
            return;
        }

        spawnCancellationTokenSource.Cancel();
        spawnCancellationTokenSource = null;
    }
}
