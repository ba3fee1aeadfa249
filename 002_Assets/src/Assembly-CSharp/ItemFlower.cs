/*
 * Equipment item type for flowers that can be created as an asset from the editor menu.
 */
using UnityEngine;
using GARMERO.Item;

[CreateAssetMenu(fileName = "ItemFlower", menuName = "GameMain/ItemData/ItemFlower", order = 1)]
public class ItemFlower : ItemEquipment { }
