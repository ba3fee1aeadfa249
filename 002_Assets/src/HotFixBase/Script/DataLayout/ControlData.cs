/*
 * Serializable layout entry for one named UI control, holding its anchored position, scale and
 * visibility; new entries default to shown unless the constructor says otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class ControlData
{
    public ControlData(string ControlName_, Vector2 anchoredPosition,Vector3 scale ,bool isShow)
    {
        ControlName = ControlName_;
        this.anchoredPosition = anchoredPosition;
        Scale = scale;
        IsShow = isShow;
    }

    public string ControlName;
    /// <summary>
    /// The attribute lets data saved under the old field name "Position" still load into this
    /// field.
    /// </summary>
    [FormerlySerializedAs("Position")] public Vector2 anchoredPosition;
    public Vector3 Scale;

     [SerializeField]
    public  bool IsShow = true;
}
