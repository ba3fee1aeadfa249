/*
 * Lazily instantiates one prefab from Resources as a persistent root and looks up UI parents
 * inside it by name. Destroy drops the root, so the next access builds a new one.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 常驻的重要物体(UI根画布等):第一次使用时从Resources生成,跨场景保留,退出游戏时销毁
/// </summary>
public static class ImportantObjectSetting
{
    public const string PrefabPath = "ImportantObjects";
    private static GameObject _root;

    private static GameObject Root
    {
        get
        {
            // Unity's null check also treats a destroyed root as missing, so it gets re-created.
            if (_root == null)
            {
                _root = Object.Instantiate(Resources.Load<GameObject>(PrefabPath));
                _root.name = PrefabPath;
                Object.DontDestroyOnLoad(_root);
            }
            return _root;
        }
    }

    /// <summary>
    /// UI界面的父节点
    /// </summary>
    public static GameObject GetUIFormParent()
    {
        var name = ManagerBase<ImportantEntityManager>.Instance.ImportanrEntityData.UIFormParent;
        // First throws if no child, inactive ones included, carries the configured name.
        return Root.GetComponentsInChildren<Transform>(true).First(p => p.name == name).gameObject;
    }

    public static void Destroy()
    {
        if (_root != null)
        {
            Object.Destroy(_root);
        }
        // The field is cleared even when the root was already gone.
        _root = null;
    }
}
