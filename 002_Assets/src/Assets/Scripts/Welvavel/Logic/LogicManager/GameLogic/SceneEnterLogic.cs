/*
 * Runs Init and then Show on this GameObject's Logic component when the scene is entered.
 */
using GARMERO.GameProgress;
using UnityEngine;

public class SceneEnterLogic : MonoBehaviour,ISceneEnter
{
    public void OnSceneEnter(SceneType sceneType)
    {
        var logic = gameObject.GetComponent<Logic>();
        logic.Init();
        logic.Show();
    }
}
