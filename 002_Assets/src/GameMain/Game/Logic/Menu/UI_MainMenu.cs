/*
 * Wires the main menu's buttons to actions chosen in the Inspector and provides the handlers those
 * actions can call: opening or closing the challenge list, going to settings, a given level or the
 * rogue mode, opening web pages, and quitting.
 */
using GARMERO.GameProgress;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 主选关界面的一些功能
/// </summary>
public class UI_MainMenu : MonoBehaviour
{

    public GameObject Root_Menu;
    public ButtonAction[] MainMenuButtonActions;

    public UI_ChallageModeMenu Root_ChallageModeMenu;

    public UI_MenuStorage Root_Storage;

    public ButtonAction[] ChallengeButtonActions;

    public TMP_Text[] Versions;
    [Serializable]
    public struct ButtonAction
    {
        public Button Button;
        public UnityEvent Action;
    }
    private void Awake()
    {
        foreach (var item in MainMenuButtonActions)
        {
            item.Button.onClick.AddListener(item.Action.Invoke);
        }
        foreach (var item in ChallengeButtonActions)
        {
            item.Button.onClick.AddListener(item.Action.Invoke);
        }
        // Both text slots show the same version string, so the array needs at least two entries.
        Versions[0].text = GameEntryBase.Instance.Version;
        Versions[1].text = GameEntryBase.Instance.Version;
    }


    public void Button_ChallageMode()
    {
        Root_ChallageModeMenu.Show();
    }

    public void Button_Setting()
    {
        LevelManager.Instance.GoToSetting();
    }

    public void Button_Quit()
    {

        GameEntryBase.Instance.QuitGame();
    }

    public void Button_BackMenu()
    {
        Root_ChallageModeMenu.Hide();
    }

    public void Button_BeginGame()
    {
       
    }
    public void Button_BugCall()
    {
        Application.OpenURL("https://feedback-group.example/join");
    }
    public void Button_GotoNorvenorSpace()
    {
        Application.OpenURL("https://creator-space.example/home");
    }
    /// <summary>
    /// The level is taken as an argument, so an Inspector event can pass any LevelData asset.
    /// </summary>
    public void GotoLevel(LevelData levelData)
    {
        LevelManager.Instance.ChangeScene(levelData);
    }

    /// <summary>
    /// 肉鸽模式
    /// </summary>
    public void RogueMode()
    {
        LevelManager.Instance.ChangeScene(SceneType.Rogue);
    }

}
