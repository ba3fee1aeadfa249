/*
 * Manager asset built on ManagerBase that adds no behavior; its OnQuitGame override is empty and
 * does not call the base version.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using FishNet;
using FishNet.Managing;
using GameKit.Dependencies.Utilities;

[CreateAssetMenu(fileName = "ZombieManager", menuName = "GameMain/Manager/ZombieManager", order = 1)]
public class ZombieManager : ManagerBase<ZombieManager>
{
    public override void OnQuitGame()
    {

    }
}
