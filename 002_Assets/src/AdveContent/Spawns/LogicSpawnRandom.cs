/*
 * Picks one ItemData from Spawns at random and builds either a ground item or a logic object at
 * spawnPos.
 */
using System.Collections.Generic;
using GARMERO.Frame;
using GARMERO.Item;
using UnityEngine;

    public class LogicSpawnRandom : LogicSpawner
    {
        public List<ItemData> Spawns;

        protected override GameObject GetSpawnLogic()
        {
            // Random.Range with int bounds excludes the maximum, so every index is reachable.
            ItemData itemdata = Spawns[Random.Range(0, Spawns.Count)];
            if (itemdata == null)
            {
                return null;
            }

            return SlelectSpawnType == SpawnType.GroundItem
                ? itemdata.CreateGroundItem(spawnPos)
                : itemdata.CreateLogicGo(spawnPos);
        }
    }
