/*
 * Shows the level-cleared panel, pausing the game while it is open. The next-level button
 * publishes a game-pass event, and the main-menu button is wired only outside WelvavelRogue
 * levels.
 */
using MessagePipe;
using GARMERO.GameProgress;
using UnityEngine;
using UnityEngine.Serialization;
using VContainer;

public class UI_GamePass : UI_Logic
{
    public UnityEngine.UI.Button nextLevel;
    public UnityEngine.UI.Button main;
    
    [Inject]IPublisher<OnGamePassEvent> _gamePass;
    protected override void OnShow()
    {
        base.OnShow();
        nextLevel.onClick.AddListener(NextLevel);
        // In a rogue run the main-menu button is hidden and never gets a listener; removing it in
        // OnHide is still harmless.
        if (ManagerBase<LevelManager>.Instance.NowLevel is WelvavelRogue)
        {
            main.gameObject.SetActive(false);
        }
        else
        {
            main.onClick.AddListener(Main);
        }
        // Pauses with key 4; OnHide passes the same 4 to unpause.
        GameEntryBase.PauseGame(true,4);
    }
    

    private void Main()
    {
        UIManager.Instance.CloseUI("GamePass");
        ManagerBase<LevelManager>.Instance.GoToMenu();
    }
    
    private void NextLevel()
    {
        UIManager.Instance.CloseUI("GamePass");
        // Closes the panel first, then publishes the event with empty, null and false arguments.
        _gamePass.Publish(new OnGamePassEvent("", null, false));
    }

    protected override void OnHide()
    {
        base.OnHide();
        nextLevel.onClick.RemoveListener(NextLevel);
        main.onClick.RemoveListener(Main);
        GameEntryBase.PauseGame(false,4);
    }
}
