/*
 * Pause menu with four buttons. While shown, it hooks the buttons, optionally pauses the game,
 * plays a pause sound and pauses background audio. Hiding unhooks the buttons, unpauses the game
 * and resumes the audio. Restart and main menu close the panel before calling the level manager,
 * and one button opens an external page.
 */
using Cysharp.Threading.Tasks;
using Lean.Pool;
using GARMERO.GameProgress;
using GARMERO.Sound;
using UnityEngine;
using UnityEngine.UI;
using VContainer;

public class UI_Pause_Mono : UI_Logic
{
    public bool PauseGame = true;

    public Button Confirm;
    public Button Restart;
    public Button ToMainMenu;
    public Button GotoNorvenorSpace;

    public SoundData PauseSound;
    [Inject]
    private ISoundManager _soundManager;
    

    protected virtual void ButtonConfirm()
    {
       

        _UIManager.CloseUI("Pause");
    }

    protected virtual void ButtonRestart()
    {
        _UIManager.CloseUI("Pause");
        GameEntryBase.PauseGame(false,2);
        LevelManager.Instance.Restart();
    }

    protected virtual void ButtonToMainMenu()
    {
        _UIManager.CloseUI("Pause");
        LevelManager.Instance.GoToMenu();
       
        GameEntryBase.PauseGame(false,2);
    }

    protected virtual void GotoMutangSpace()
    {
        Application.OpenURL("https://creator.example/space");
    }

    protected override void OnShow()
    {
        // Listeners are added on every show and removed in OnHide, so show and hide must alternate
        // to keep one listener per button.
        Confirm.onClick.AddListener(ButtonConfirm);
        Restart.onClick.AddListener(ButtonRestart);
        ToMainMenu.onClick.AddListener(ButtonToMainMenu);
        GotoNorvenorSpace.onClick.AddListener(GotoMutangSpace);


        if (PauseGame)
        {
            GameEntryBase.PauseGame(true, 2);
        }

        PauseSound.PlaySound();
        _soundManager.PauseAllBackGround();
    }

    protected override void OnHide()
    {
        Confirm.onClick.RemoveListener(ButtonConfirm);
        Restart.onClick.RemoveListener(ButtonRestart);
        ToMainMenu.onClick.RemoveListener(ButtonToMainMenu);
        GotoNorvenorSpace.onClick.RemoveListener(GotoMutangSpace);


        // Unpausing here ignores the PauseGame flag, so hiding also releases a pause made
        // elsewhere with the same second argument.
        GameEntryBase.PauseGame(false, 2);
        _soundManager.ResumeAllBackGround();
    }
}
