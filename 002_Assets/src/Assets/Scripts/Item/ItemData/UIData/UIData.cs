/*
 * Base for UI items. SpawnUI stages an optional UIActiveData in a field, spawns the UI prefab at
 * AnchorPos through CreateUIItem, then clears the stage. The overridden hooks read that staged
 * value while it is set. OnLogicInit passes the UIData to IUIDefault. OnLogicShow pushes each
 * non-null field (text, sprite, colour, buttons, time, bound variable) to the component interface
 * that accepts it. Because the stage is a single field, the hooks see only data staged by the
 * spawn in progress.
 */
using GARMERO.Data;
using GARMERO.UI;
using UnityEngine;

namespace GARMERO.Item
{
    public abstract class UIData:ItemData
    { 
        public bool PauseGame;
        public Vector2 AnchorPos;
        public readonly Vector2 Size;
        private UIActiveData? _uiActiveDataStaging;
        public SceneType Canshow;
        /// <summary>
        /// 直接生成UI
        /// </summary>
        /// <returns></returns>
        public virtual GameObject SpawnUI(UIActiveData? uiActiveData =null,ActiveItemData activeItemData=null,Transform parent=null)
        {
            // An explicit parent argument wins over the parent carried in the staged data.
            _uiActiveDataStaging = uiActiveData;
            if (_uiActiveDataStaging !=null &&parent==null)
            {
                parent = _uiActiveDataStaging.Value.Parent;
            }

            var spawedUI=CreateUIItem(activeItemData,AnchorPos,parent);
            // Cleared after the spawn so a later spawn that skips SpawnUI starts with no staged
            // data.
            _uiActiveDataStaging=null;
            return spawedUI;
        }

        public override void OnLogicInit(GameObject spawedUI)
        {
            base.OnLogicInit(spawedUI);
            if (spawedUI.TryGetComponent(out IUIDefault uIDefault))
            {
                if (_uiActiveDataStaging ==null)
                {
                    // Without staged data, a default UIActiveData for this asset is created so
                    // SetDefaultData still receives a value.
                    _uiActiveDataStaging=new UIActiveData(this);
                }
                if (_uiActiveDataStaging.Value.UIData==null)
                {
                    // UIActiveData is a value type, so Value returns a copy; the edited copy must
                    // be written back or the change is lost.
                    var uiActiveData = _uiActiveDataStaging.Value;
                    uiActiveData.UIData=this;
                    _uiActiveDataStaging =uiActiveData;
                }

                uIDefault.SetDefaultData(_uiActiveDataStaging.Value.UIData);
            }
        }

        public override void OnLogicShow(GameObject spawedUI)
        {
            base.OnLogicShow(spawedUI);
            if (_uiActiveDataStaging !=null && spawedUI!=null)
            {
                if (_uiActiveDataStaging.Value.Text !=null&&spawedUI.TryGetComponent(out IUIText uiText))
                {
                    uiText.SetText(_uiActiveDataStaging.Value.Text);
                }
                if (_uiActiveDataStaging.Value.Sprite !=null&&spawedUI.TryGetComponent(out IUISprite uiImage))
                {
                    uiImage.SetImage(_uiActiveDataStaging.Value.Sprite);
                }
                if (_uiActiveDataStaging.Value.FontColor !=null&& spawedUI.TryGetComponent(out IUIColor uiColor))
                {
                    uiColor.SetColor(_uiActiveDataStaging.Value.FontColor.Value);
                }
                if (_uiActiveDataStaging.Value.ButtonDatas !=null&&spawedUI.TryGetComponent(out IUIButtons uiButtons))
                {
                    uiButtons.SetButtons(_uiActiveDataStaging.Value.ButtonDatas);
                }
                if (_uiActiveDataStaging.Value.TimeData !=null&&spawedUI.TryGetComponent(out IUITime uiTime))
                {
                    uiTime.SetTime(_uiActiveDataStaging.Value.TimeData.Value);
                }

                if (_uiActiveDataStaging.Value.ButtonData != null && spawedUI.TryGetComponent(out IUIButton uiButton))
                {
                    uiButton.SetButton(_uiActiveDataStaging.Value.ButtonData.Value);
                }

                // Other is matched by runtime type against IntegerVariable, FloatVariable and
                // UIGameMessageData, and each is bound only if the spawned UI has a binder for
                // that type.
                if (_uiActiveDataStaging.Value.Other !=null)
                {
                    if (_uiActiveDataStaging.Value.Other is IntegerVariable intvari)
                    {
                        if (spawedUI.TryGetComponent(out IUIBindData<IntegerVariable> uiBindIntData))
                        {
                            uiBindIntData.BindData(intvari);
                        }
                    } 
                    var floatvari=_uiActiveDataStaging.Value.Other as FloatVariable;
                    if (floatvari !=null)
                    {
                        if (spawedUI.TryGetComponent(out IUIBindData<FloatVariable> uiBindIntData))
                        {
                            uiBindIntData.BindData(floatvari);
                        }
                    }
                    if (_uiActiveDataStaging.Value.Other is UIGameMessageData messageData)
                    {
                        if (spawedUI.TryGetComponent(out IUIBindData<UIGameMessageData> uiBindMessageData))
                        {
                            uiBindMessageData.BindData(messageData);
                        }
                    }
                }
            }

            // Cleared in every case, including the default created in OnLogicInit.
            _uiActiveDataStaging = null;
        }
    }
}
