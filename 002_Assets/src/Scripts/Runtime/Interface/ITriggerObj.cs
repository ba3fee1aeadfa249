/*
 * Configurable trigger object: it takes ScriptableObject data, sets its collider radius, box size
 * and center, holds an aim layer mask and a direction, and lets callers add and remove handlers
 * for enter and exit hits, each receiving the other GameObject. TriggerReset puts it back to its
 * reset state, and GetGameObject hands out the object it lives on.
 */
using System;
using UnityEngine;

public interface ITriggerObj
{
    void SetData(ScriptableObject data);
    GameObject GetGameObject();

    void SubTriggerCallBack(Action<GameObject> onHit);
    void UnSubTriggerCallBack(Action<GameObject> onHit);

    void SubExitTriggerCallBack(Action<GameObject> onHit);
    void UnSubExitTriggerCallBack(Action<GameObject> onHit);
    
    void SetColliderRadius(float radius);

    void SetCollderSize(Vector3 size);

    void SetColliderCenter(Vector3 center);

    void TriggerReset();
    
    void SetAimLayerMask(LayerMask aimTrigger);
    
    void SetDirection(Vector3 direction);

    LayerMask GetAimLayerMask();
}
