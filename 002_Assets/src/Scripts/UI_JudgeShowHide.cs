/*
 * Hides its game object unless the current device matches one of two configured device types and
 * the scene type is among the included flags. The check runs on scene entry, and also on enable
 * when JudgeOnEnable is set, using the current level's scene type. It only ever deactivates; a
 * passing check leaves the active state unchanged.
 */
using GARMERO.Data;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.UI;
using UnityEngine;


///判断GameObject是否显示
public class UI_JudgeShowHide : MonoBehaviour,ISceneEnter
{
    /// <summary>
    /// 只支持这些平台
    /// </summary>
    public SceneType InClude;
    
    public GARMERO.GameProgress.DeviceType DeviceType;
    public GARMERO.GameProgress.DeviceType DeviceType2;

    private BoolVariable _boolVariable;
    
    public bool JudgeOnEnable;
    public void OnSceneEnter(SceneType sceneType)
    {
        IsCanShow(sceneType);
    }

    private void OnEnable()
    {
        if (JudgeOnEnable==true)
        {
            IsCanShow(LevelManager.Instance.NowLevel.sceneType);
        }
    }

    public bool IsCanShow(SceneType sceneType)
    {
        if ((GameEntryBase.Instance.NowDevice == DeviceType)||
            
            (GameEntryBase.Instance.NowDevice== DeviceType2))
        {
            // HasFlag treats InClude as a bit set, e.g. a scene type of zero always passes.
            if (InClude.HasFlag(sceneType))
            {
                return true;
            }
            else
            {
                gameObject.SetActive(false);
                return false;
            }
        }
        else
        {
            //下面的代码要求每个UI在使用之前都设置初始值，不然或显示到其它UI
            gameObject.SetActive(false);
            return false;
        }
    
     
    }
}
