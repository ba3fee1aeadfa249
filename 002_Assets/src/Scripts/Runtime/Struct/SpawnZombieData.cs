/*
 * Serializable pairing of zombie item data with its spawn weight.
 */
using System;
using GARMERO.GameProgress;
using GARMERO.Item;

[Serializable]
public struct SpawnZombieData
{
    public ItemData Zombie;
    public float SpawnWeight;
}
