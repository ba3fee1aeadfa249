/*
 * Button handlers for UI events: two open external web pages, and two change scenes through the
 * level manager, either to a given level or to the main menu.
 */
using GARMERO.GameProgress;
using UnityEngine;

public class UI_Utility : MonoBehaviour
{
    public void Button_BugCall()
    {
        {
            Application.OpenURL("https://bugreport.example/group");
        }
    }

    public void Button_GotoNorvenorSpace()
    {
        
        Application.OpenURL("https://creator.example/space");
    }


    public void GotoLevel(LevelData levelData)
    {
            ManagerBase<LevelManager>.Instance.ChangeScene(levelData);
    }

    public void GotoMain()
    {
        ManagerBase<LevelManager>.Instance.GoToMenu();
    }
}
