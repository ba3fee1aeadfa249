/*
 * A level asset whose no-next-level case returns to the menu through LevelManager.
 */
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "Launcher", menuName = "GARMEROFrame/LevelData/Launcher", order = 1)]
public class Launcher : LevelData
{
    public override void NoNextLevel()
    {
        LevelManager.Instance.GoToMenu();
    }
}
