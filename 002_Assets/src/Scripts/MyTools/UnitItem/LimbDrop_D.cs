/*
 * Designer-created asset that adds a single Important flag to ScriptDataBase.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "LimbDrop_D", menuName = "GameMain/Zombie/LimbDrop_D", order = 1)]
public class LimbDrop_D : ScriptDataBase
{
    public bool Important;
}
