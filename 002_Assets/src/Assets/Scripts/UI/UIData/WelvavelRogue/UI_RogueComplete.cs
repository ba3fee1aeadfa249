/*
 * Shows the end-of-run panel, pausing the game while it is open. Its single button goes to the
 * main menu and then publishes OnRoguePass.
 */
using MessagePipe;
using GARMERO.GameProgress;
using UnityEngine;
using UnityEngine.Serialization;
using VContainer;

public class UI_RogueComplete : UI_Logic
{
    public UnityEngine.UI.Button main;
    
    [Inject]IPublisher<OnRoguePass> _gamePass;
    protected override void OnShow()
    {
        base.OnShow();
        main.onClick.AddListener(Main);
        // Pause key 4, matched by the unpause call in OnHide.
        GameEntryBase.PauseGame(true,4);
    }
    

    private void Main()
    {
        // The menu transition is started before the event is published.
        ManagerBase<LevelManager>.Instance.GoToMenu();
        _gamePass.Publish(new OnRoguePass());
    }
    
    private void NextLevel()
    {
    }

    protected override void OnHide()
    {
        base.OnHide();
        main.onClick.RemoveListener(Main);
        GameEntryBase.PauseGame(false,4);
    }
}
