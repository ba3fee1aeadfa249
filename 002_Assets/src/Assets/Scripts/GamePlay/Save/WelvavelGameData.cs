/*
 * Loads the player's role data, level progress and game settings from save storage under fixed
 * keys. Whatever is missing is replaced with a new object, and the results are published through
 * static instances. LoadData also makes sure the default weapon is in the player's storage or bag.
 * SaveData writes the same three objects back under the same keys, and quitting the game saves.
 */
using System;
using System.Collections.Generic;
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.UI;
using UnityEngine;
using VContainer;
using VContainer.Unity;
[System.Serializable]
[CreateAssetMenu(fileName = "WelvavelGameData", menuName = "GameMain/SaveLoad/WelvavelGameData", order = 1)]
public class WelvavelGameData : GameData
{
  [SerializeReference] public RoleData PlayerRoleData;
  [SerializeReference] public GameLevelData GameLevelData;
  /// <summary>
  /// These strings are the save keys. Renaming one makes LoadData look under a new key and fall
  /// back to fresh data.
  /// </summary>
  public readonly string PlayerDataName = "Player";
  public readonly string GameLevelDataName = "GameLevelDataName";
  public readonly string GameSettingName = "GameSetting";

  public ItemData DefaultWeapons;
  public LevelData TestLevel;
  public List<LevelData> AllLevlData;

  public override void LoadData(IContainerBuilder builder)
  {
    base.LoadData(builder);
    GameSetting.Instance = SaveLoaderManager.Instance.LoadData<WelvavelGameSetting>(GameSettingName, new WelvavelGameSetting());
    PlayerRoleData = SaveLoaderManager.Instance.LoadData<RoleData>(PlayerDataName);
    if (PlayerRoleData == null)
    {
      PlayerRoleData = new RoleData();
    }

    RoleData.Player = PlayerRoleData;
    GameLevelData = SaveLoaderManager.Instance.LoadData<GameLevelData>(GameLevelDataName);
    if (GameLevelData == null)
    {
      GameLevelData = new GameLevelData();
    }

    // global:: is needed because the GameLevelData field hides the type of the same name.
    global::GameLevelData.Instance = GameLevelData;

    bool hasDefault = false;
    // Looks in storage first and then in the bag, so the default weapon is only granted when it is
    // in neither place.
    foreach (var activeItemData in PlayerRoleData.GetStorages())
    {
      if (activeItemData.ItemData == DefaultWeapons)
      {
        hasDefault = true;
        break;
      }
    }

    if (hasDefault == false)
    {
      var findDefault = PlayerRoleData.BagItems.GetInventory.FindByRule(p =>
        p != null && p.ItemData == DefaultWeapons);
      if (findDefault != null)
      {
        hasDefault = true;
      }
    }

    if (hasDefault == false)
    {
      PlayerRoleData.AddStoragesItem(DefaultWeapons.CreateActiveItemData());
    }
  }

  public void ClearGameData()
  {
    // Only this field is replaced. The static GameLevelData.Instance keeps the old object, and
    // nothing is written until SaveData runs.
    GameLevelData = new GameLevelData();
  }

  public override void OnQuitGame()
  {
    base.OnQuitGame();
    SaveData();
  }

  public override void SaveData()
  {
    base.SaveData();
    SaveLoaderManager.Instance.SaveData(PlayerDataName, PlayerRoleData);
    SaveLoaderManager.Instance.SaveData(GameLevelDataName, GameLevelData);
    SaveLoaderManager.Instance.SaveData(GameSettingName, GameSetting.Instance);
  }
}
