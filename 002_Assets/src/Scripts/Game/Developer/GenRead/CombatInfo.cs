/*
 * Tracks a unit's camp and the targets it has picked up. Show applies the Inspector's default
 * camp. ResetCampType goes through the combat manager with either the given camp or the default
 * one. Hide empties the target list, and GetTarget returns the earliest-added target, or null when
 * there is none.
 */
using BelmeLix;
using BelmeLix.Item;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VContainer;
using VContainer.Unity;

public class CombatInfo : UnitBase, IHaveTarget, IInterface , ICampType {


    private CampType campType;
    [SerializeField]
    private CampType defaultCampType;
    public CampType CampType { get => campType; set => campType = value; }

    private List<GameObject> Targets;
    public event Action<GameObject> OnTargetChanged;
    public override void Show() {
        gameObject.SetCampType(defaultCampType);
    }

    public override void Hide() {
        Targets.Clear();
    }

    private void Awake() {
        Targets = new List<GameObject>();
    }
    public CampType ResetCampType(CampType? campType = null) {
        var result = campType == null ? defaultCampType : campType.Value;
        ManagerBase<CombatManager>.Instance.SetCampType(gameObject, result);
        return result;
    }
    public GameObject GetTarget() {
        if (Targets == null || Targets.Count <= 0) {
            return null;
        }
        return Targets[0];
    }

    /// <summary>
    /// OnTargetChanged fires only for a target not yet in the list; the target is added either way.
    /// </summary>
    public void SetTarget(GameObject target) {
        if (!Targets.Contains(target)) {
            OnTargetChanged?.Invoke(target);
        }
        Targets.Add(target);
    }
}
