/*
 * A single spawn point driven by a parent through IProgress. StartProgress fixes the duration (the
 * given value or the wave data's SpawnDuration) and launches StartSpawning, which first waits
 * SpawnDelay. After that, each time Interval passes and fewer than MaxAliveAmount are alive, it
 * spawns a weighted random zombie. Spawning stops when the duration ends, MaxSpawnCount is
 * reached, StopProgress is called or the scene token is cancelled. A timeline action then clears
 * isProgressing once the duration runs out, or earlier when every spawned zombie has died, which
 * each zombie's death handler tracks by lowering the alive count.
 */
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using UnityEngine.Serialization;

using Random = UnityEngine.Random;

public class ZomieSpawnWavePoint : MonoBehaviour, IProgress
{
    public ZombieSpawnWaveData SetZombieSpawnWaveData;
    public Vector2 SpawnRandom_X;
    public Vector2 SpawnRandom_Y;
    public Vector2 SpawnRandom_Z;



    private float[] Weights;

    public float SpawnDelay;


    public int SpawedAwmount = 0;
    public int CurrentAliveAmount = 0;

    public Vector3 SpawnOffset;

    private Transform player = null;

    public BuffData[] AppendBuff;
    public ItemEquipment[] AppendEquipments;

    public ItemData[] DieDropThing;
    [NonSerialized] public bool isProgressing = true;

    private bool isCancle = false;

    private void Awake()
    {
        // Weights are read once here, in the same order as WillSpawnZombieDatas, so the picked
        // index maps straight back to its entry.
        Weights = SetZombieSpawnWaveData.WillSpawnZombieDatas.Select(p => p.SpawnWeight).ToArray();
    }

    

    private async UniTaskVoid StartSpawning()
    {
        var begindelay = Time.time;
        while ((Time.time - begindelay < SpawnDelay) &&
               (!isCancle && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.NowScene)))
        {
            await UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        }


        // StartProgress always assigns durationOverrid before starting this method, so Value is
        // set.
        var duration = durationOverrid.Value;
        var intevalTime = Time.time;
        var beginTime = Time.time;
        while ((Time.time - beginTime < duration) &&
               (!isCancle && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.NowScene)))
        {
            await UniTask.Yield(PlayerLoopTiming.Update,GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));

            // Checked once per frame: a spawn happens on the first frame after Interval has
            // passed, and the timer restarts from that frame.
            if (Time.time - intevalTime > SetZombieSpawnWaveData.Interval)
            {
                intevalTime = Time.time;

                // At the cap, the tick is still spent, so the next attempt waits another full
                // Interval.
                if (CurrentAliveAmount < SetZombieSpawnWaveData.MaxAliveAmount)
                {
                    var randomNumber = MyMath.GetRandomFromWeights((int)(DateTime.Now.Ticks % 100000000L), Weights);
                    SpawnZombie(SetZombieSpawnWaveData.WillSpawnZombieDatas[randomNumber]);

                    CurrentAliveAmount += 1;
                    SpawedAwmount += 1;
                }
            }

            // With MaxSpawnCount 10, the loop ends right after the tenth spawn even if duration
            // remains.
            if (SpawedAwmount >= SetZombieSpawnWaveData.MaxSpawnCount)
            {
                break;
            }
        }


        // The first callback clears isProgressing; the second marks the action killed and clears
        // isProgressing as soon as it sees no zombie alive.
        TimeLineManager.AddTimingAction(durationOverrid.Value,
            _ => { isProgressing = false; },
            timaction =>
            {
                if (CurrentAliveAmount <= 0)
                {
                    timaction.IsKilled = true;
                    isProgressing = false;
                }
            });
    }

    private void SpawnZombie(SpawnZombieData spawnData)
    {
        var RandomSpawnOffset = new Vector3(Random.Range(SpawnRandom_X.x, SpawnRandom_X.y), Random.Range(SpawnRandom_Y.x, SpawnRandom_Y.y),
            Random.Range(SpawnRandom_Z.x, SpawnRandom_Z.y));

        RandomSpawnOffset += transform.position;

        var cameraSize = LogicSingleton<Logic_Camera>.Instance.GetCameraViewSize();

        var playerPos = LogicSingleton<Logic_Player>.GO.transform.position;


        // The spawn position is this point plus the random offset plus SpawnOffset, passed to
        // ClampPos with the camera view size, the player position and 5f.
        var spawnPos = UtilityCamera.ClampPos(RandomSpawnOffset + SpawnOffset, cameraSize, playerPos, 5f);


        var zombieGo =
            spawnData.Zombie.CreateLogicGo(spawnPos);

        zombieGo.AddBuffs(AppendBuff);
        // Buffs from this point and from the wave data both apply.
        zombieGo.AddBuffs(SetZombieSpawnWaveData.AppendBuffs);

        if (AppendEquipments != null)
        {
            // Equipment from this point, then from the wave data, is created at the zombie's
            // position and handed to its receiver.
            foreach (var appendItem in AppendEquipments)
            {
                zombieGo.GetInterface<IReceive<ActiveItemData>>().Receive(appendItem.CreateActiveItemData(zombieGo.transform.position));
            }
        }

        if (SetZombieSpawnWaveData.ItemEquipments != null)
        {
            foreach (var appendItem in SetZombieSpawnWaveData.ItemEquipments)
            {
                zombieGo.GetInterface<IReceive<ActiveItemData>>().Receive(appendItem.CreateActiveItemData(zombieGo.transform.position));
            }
        }


        if (zombieGo.TryGetInterface<IDieAble>(out var die))
        {
            // Registered for every zombie with IDieAble, independent of drops, so the alive count
            // falls on each death.
            die.OnDie += info =>
            {
                CurrentAliveAmount -= 1;
            };

            if (DieDropThing != null)
            {
                die.OnDie += DropThing;
            }
        }
    }

    /// <summary>
    /// Creates every listed item at the hit point that killed the zombie.
    /// </summary>
    private void DropThing(DamageInfo damageInfo)
    {
        foreach (var itemData in DieDropThing)
        {
            itemData.CreateGroundItem(damageInfo.hitpoint);
        }
    }


    /// <summary>
    /// Drawn whether or not the object is selected, at the base spawn point without the random
    /// offset.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (SetZombieSpawnWaveData == null)
        {
            return;
        }


        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position + SpawnOffset, 0.2f);
    }


    /// <summary>
    /// Holds the duration chosen in StartProgress, read by the spawn loop and the timeline action.
    /// </summary>
    private float? durationOverrid;

    public void StartProgress(float? duration = null)
    {
        durationOverrid = duration == null ? SetZombieSpawnWaveData.SpawnDuration : duration.Value;
        StartSpawning().Forget();
    }

    public bool IsProgressing()
    {
        return isProgressing;
    }

    /// <summary>
    /// Only sets the flag; the running loops check it on their next frame.
    /// </summary>
    public void StopProgress()
    {
        isCancle = true;
    }
}
