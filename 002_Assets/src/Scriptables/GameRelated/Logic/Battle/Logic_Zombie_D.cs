/*
 * Data asset, created from the GameMain menu, listing zombies' default equipment items.
 */
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "Logic_Zombie_D", menuName = "GameMain/Logic/Battle/Logic_Zombie_D", order = 1)]
public class Logic_Zombie_D : ScriptDataBase
{
    public ItemData[] DefaultEquipMent;
}
