/*
 * Asset holding fixed, project-relative path strings for the data folders and the save manifest
 * file.
 */
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 资源文件一些路径
/// </summary>
[CreateAssetMenu(fileName = "SavePathData", menuName = "GARMEROFrame/SaveLoad/SavePathData", order = 1)]
public class SavePathData : ScriptDataBase
{
    /// <summary>
    /// Unity does not serialize readonly fields, so these values come from the initializers rather
    /// than from anything set on the asset in the Inspector.
    /// </summary>
    public readonly string RootPath = "Assets/GameMain";
    public readonly string LogicPath = "Logic";
    public readonly string SoundDataPath = "SoData/SoundData";
    public readonly string FxDataPath = "SoData/FxData";
    public readonly string LevelDataPath = "SoData/LevelData";
    public readonly string TriggerDataPath = "SoData/TriggerData";
    public readonly string[] SoDataPathes;
    public readonly string[] PrefabPath;
    public readonly string SaveFileManifestFile = "GameSaveFiles/SaveFilesPathManifest.json";
}
