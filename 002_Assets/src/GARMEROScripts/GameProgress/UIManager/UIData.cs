/*
 * Base data for a spawnable UI element that configures the spawned object from an optional
 * UIActiveData. SpawnUI puts that data in a staging field only while CreateUIItem runs, so OnInit
 * and OnShow see it only when they are reached inside that call. OnInit makes sure an IUIDefault
 * component gets data, even when none was supplied. OnShow sends each present piece of data (text,
 * sprite, colour, buttons, time, bound variable) to the matching component interface, then clears
 * the staging field.
 */
using UnityEngine;
using BelmeLix;
using BelmeLix.UI;
public abstract class UIData : ItemData
{
    public readonly bool PauseGame;

    //中心点默认紧跟父级节点指定UI素材自定义
    public readonly Vector2 AnchorPos;

    //强制UI大小
    public readonly Vector2 Size;

    /// <summary>
    /// Holds the data only for the span of one SpawnUI call. It is null at every other time.
    /// </summary>
    private UIActiveData? _uiActiveDataStaging;
    
    public readonly SceneType Canshow;

    public virtual GameObject SpawnUI(UIActiveData? uiActiveData=null,ActiveItemData activeItemData=null,Transform parent=null)
    {
        _uiActiveDataStaging = uiActiveData;
       var spawnEntity =CreateUIItem(activeItemData,AnchorPos,parent);
       // Reset after creation so that data from this spawn cannot leak into a later spawn or show.
       // OnShow may already have set it to null.
       _uiActiveDataStaging=null;
       
       return spawnEntity;
    }
    
    protected override void OnInit(GameObject spawedUI)
    {
        //基类的Show里面会执行动画
        base.OnShow(spawedUI);
        //默认UI初始化数据
        if (spawedUI.TryGetComponent(out IUIDefault uiDefault))
        {
            // With no data supplied, a default UIActiveData built from this asset is staged.
            // OnShow later reads it and then discards it.
            if (!_uiActiveDataStaging.HasValue)
            {
                _uiActiveDataStaging = new UIActiveData(this);
            }

            if (_uiActiveDataStaging.Value.UIData == null)
            {
                // UIActiveData is a struct, so Value returns a copy. The copy is edited and
                // assigned back, because setting the field through Value would change nothing.
                var tmp  = _uiActiveDataStaging.Value;
                tmp.UIData = this;
                _uiActiveDataStaging = tmp;
            }
            uiDefault.SetDefaultData(_uiActiveDataStaging.Value.UIData);
        }
    }

    protected override void OnShow(GameObject spawedUI)
    {
        base.OnShow(spawedUI);

        // Each piece of data is applied only when it is non-null and the spawned object has the
        // matching interface. Anything missing is skipped without error.
        if (_uiActiveDataStaging != null && spawedUI != null)
        {
            if (_uiActiveDataStaging.Value.Text != null)
            {
                if (spawedUI.TryGetComponent(out IUIText text))
                {
                    text.SetText(_uiActiveDataStaging.Value.Text);
                }
            }

            if (_uiActiveDataStaging.Value.Sprite != null)
            {
                if (spawedUI.TryGetComponent(out IUISprite sprite))
                {
                    sprite.SetImage(_uiActiveDataStaging.Value.Sprite);
                }
            }

            if (_uiActiveDataStaging.Value.FontColor != null)
            {
                if (spawedUI.TryGetComponent(out IUIColor color))
                {
                    color.SetColor(_uiActiveDataStaging.Value.FontColor.Value);
                }
            }

            if (_uiActiveDataStaging.Value.ButtonDatas != null)
            {
                if (spawedUI.TryGetComponent(out IUIButtons buttons))
                {
                    buttons.SetButtons(_uiActiveDataStaging.Value.ButtonDatas);
                }
            }

            if (_uiActiveDataStaging.Value.TimeData != null)
            {
                if (spawedUI.TryGetComponent(out IUITime uiTime))
                {
                    uiTime.SetTime(_uiActiveDataStaging.Value.TimeData.Value);
                }
            }

            if (_uiActiveDataStaging.Value.Other != null)
            {
                // Other is matched by type: an IntegerVariable or FloatVariable reaches the
                // matching IUIBindData component, and any other object is ignored.
                var intValue = _uiActiveDataStaging.Value.Other as IntegerVariable;
                if (intValue != null)
                {
                    if (spawedUI.TryGetComponent(out IUIBindData<IntegerVariable> uiBindData))
                    {
                        uiBindData.BindData(intValue);
                    }
                }
                
                var floatValue = _uiActiveDataStaging.Value.Other as FloatVariable;
                if (floatValue != null)
                {
                    if (spawedUI.TryGetComponent(out IUIBindData<FloatVariable> uiBindData))
                    {
                        uiBindData.BindData(floatValue);
                    }
                }
            }
        }

        _uiActiveDataStaging = null;
    }
}
