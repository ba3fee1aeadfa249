/*
 * Serializable list of control layout entries, saved and loaded as one unit.
 */
using System;
using System.Collections.Generic;
using GARMERO.Data;
using GARMERO.UI;

[Serializable]
public class ControlDataContainer : ISaveReadAble
{
    [UnityEngine.SerializeReference] public List<ControlData> activeLayout;
}
