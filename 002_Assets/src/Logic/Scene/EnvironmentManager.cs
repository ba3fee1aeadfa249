/*
 * Editor-side switcher that acts whenever inspector values change, but only while IsOpen is true.
 * It shows or hides the direct child layers by name, and toggles objects named with "Fog" up to
 * five levels deep. Each setting is copied into a private field once applied, so an unchanged
 * value is skipped on later validations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EvironmentManager : MonoBehaviour
{
    public bool IsOpen = true;
    public bool isShowFog = false;
    private bool beforeFog;

    public string WillShowLayer;
    private string beforeWillShowLayer;
    
    private List<string> alllayerName;
    private List<string> GetStringList
    {
        get
        {
            if (alllayerName != MyTools.GetChildrenByDeep(transform, 1).Select(p => p.gameObject.name).ToList())
            {

                alllayerName = MyTools.GetChildrenByDeep(transform, 1).Select(p => p.gameObject.name).ToList();
                return alllayerName;
                
            }
            return null;
        }
    }
    
    private void OnValidate()
    {
        if(!IsOpen) return;
        SetBackgroundEnable();
        SetFogShow();
    }
    
    private void SetFogShow()
    {
        // A change in isShowFog is what triggers the fog pass.
        if (isShowFog == beforeFog) return;
        beforeFog = isShowFog;
        foreach (Transform child in MyTools.GetChildrenByDeep(transform,5))
        {
            // Fog under an inactive parent is skipped, so it keeps its state.
            if (child.name.Contains("Fog") && child.parent.gameObject.activeSelf)
            {
                child.gameObject.SetActive(isShowFog);
            }
        }
    }

    private void SetBackgroundEnable()
    {
        if(WillShowLayer == beforeWillShowLayer) return; 

        beforeWillShowLayer = WillShowLayer;
        List<Transform> allChildren = MyTools.GetChildrenByDeep(transform,1);

        // If WillShowLayer contains this marker text, every direct child is activated.
        if (WillShowLayer.Contains("全部显示"))
        {
            foreach (var child in allChildren)
            {
                child.gameObject.SetActive(true);
            }
            return;
        }

        // Reading this property refreshes alllayerName from the direct children's names, which the
        // loop below uses.
        if (GetStringList == null) return;

        foreach (Transform child in allChildren)
        {
            // Nothing changes unless some layer name matches. For example, with "Night" and
            // children "Day" and "Night", "Night" is shown and "Day" is hidden.
            if (alllayerName.Any(l => l.Contains(WillShowLayer)))
            {
                bool isShow = child.gameObject.name.Contains(WillShowLayer);
                child.gameObject.SetActive(isShow);
            }
        }
    }
}
