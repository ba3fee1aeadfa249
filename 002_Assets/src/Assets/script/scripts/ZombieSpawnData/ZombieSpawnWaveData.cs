/*
 * Asset that describes one zombie spawn wave: weighted zombie entries, how long and how often
 * spawning runs, and a cap on living zombies, all read by ZombieSpawnInRange.
 */
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "ZombieSpawnWaveData", menuName = "GameMain/Zombie/僵尸生成潮",
    order = 0)]
public class ZombieSpawnWaveData : ScriptDataBase
{
    public bool IsRogue;

    public SpawnZombieData[] WillSpawnZombieDatas;
    public SpawnRogueZombieData[] WillSpawnRogueZombieDatas;
    
    public float SpawnDuration;
    public float Interval;

    public int MaxAliveAmount;

    public int MaxSpawnCount = 10;

    public ItemEquipment[] ItemEquipments;

    public BuffData[] AppendBuffs;
}
