/*
 * Manager asset that finds scene objects by name with GameObject.Find and caches them in a
 * dictionary, and exposes the global Volume and the UI form parent through that cache. The cache
 * is created in Initialize and cleared on entering a scene or quitting, because cached references
 * belong to the scene that was loaded before.
 */
using System.Collections.Generic;
using GARMERO.GameProgress;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

[CreateAssetMenu(fileName = "ImportantEntityManager", menuName = "GameMain/Manager/ImportantEntityManager", order = 1)]
public class ImportantEntityManager : ManagerBase<ImportantEntityManager>
{
    public ImportanrEntityData ImportanrEntityData;

    public Dictionary<string, GameObject> FindeObjects;


    public Volume GlobalVolume => GetSenceObject(ImportanrEntityData.GlobalVolume).GetComponent<Volume>();


    public GameObject UIFormParent => GetSenceObject(ImportanrEntityData.UIFormParent);


    /// <summary>
    /// 给定 共通参数表格 关键字 <br/>
    /// 获取对应游戏物体 、
    /// 这样相较于 Find 通过动态数组存储物体 的方式会快了
    /// </summary>
    public GameObject GetSenceObject(string name)
    {
        if (FindeObjects.TryGetValue(name, out var gameobj))
        {
            return gameobj;
        }
        gameobj = GameObject.Find(name);
        Debug_M.Log($"{name}not find");
        // A failed find also stores null, so a missing object is not searched for again until the
        // cache is cleared.
        FindeObjects[name] = gameobj;
        return gameobj;
    }

    public override void Initialize()
    {
        base.Initialize();
        FindeObjects = new Dictionary<string, GameObject>();
    }

    public override void OnEnterScene()
    {
        base.OnEnterScene();
        FindeObjects.Clear();
    }

    public override void OnQuitGame()
    {
        FindeObjects.Clear();
    }
}
