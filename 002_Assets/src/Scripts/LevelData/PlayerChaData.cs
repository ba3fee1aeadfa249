/*
 * Character data asset for the player, adding no members of its own.
 */
using UnityEngine;

[CreateAssetMenu(
    fileName = "PlayerChaData",
    menuName = "GameMain/EntityData/Charactor/PlayerChaData",
    order = 1
)]
public class PlayerChaData : CharactorDataBase
{
}
