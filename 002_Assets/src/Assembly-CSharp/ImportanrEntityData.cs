/*
 * Data asset holding the scene object names that ImportantEntityManager looks up and caches.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "ImportanrEntityData", menuName = "GameMain/ImportanrEntityData", order = 1)]
public class ImportanrEntityData : ScriptDataBase
{
    public readonly string GlobalVolume = "Global Volume";
    public readonly string UIFormParent = "UI Form Instances";
}
