/*
 * Holds a target GameObject, returns the one before it, and raises OnTargetChanged.
 */
using System;
using UnityEngine;

public interface IHaveTarget : IInterface
{
    event Action<GameObject> OnTargetChanged;

    GameObject GetTarget();
    
    void SetTarget(GameObject target);
    
    GameObject GetBeforeTarget();
}
