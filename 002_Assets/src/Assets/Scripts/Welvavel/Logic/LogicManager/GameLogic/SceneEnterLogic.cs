using GARMERO.GameProgress;
using UnityEngine;

public class SceneEnterLogic : MonoBehaviour,ISceneEnter
{
    public void OnSceneEnter(SceneType sceneType)
    {
        var l = gameObject.GetComponent<Logic>();
        l.Init();
        l.Show();
    }
}
