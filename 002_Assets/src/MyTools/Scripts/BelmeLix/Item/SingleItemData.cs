/*
 * Item data for logic objects meant to exist once in the scene: before creating one, it destroys
 * the first active object of the type named by LogicScripName and spawns the replacement at that
 * object's position.
 */
using System;
using UnityEngine;
using VContainer;

[CreateAssetMenu(fileName = "SingleItemData", menuName = "GARMEROFrame/Item/SingleItemData", order = 1)]
public abstract class SingleItemData : ItemData {

    public string LogicScripName;

    public virtual GameObject FindDeleteCreateGo(GameObject preObject = null) {

        Vector3 spawnPos = Vector3.zero;
        // If no object of that type is active, the loop never assigns spawnPos, so the new object
        // is created at the origin.
        foreach (var autoQuery in FindObjectsByType(System.Type.GetType(LogicScripName), FindObjectsInactive.Exclude, FindObjectsSortMode.InstanceID)) {
            if(autoQuery != null) {
                var component = autoQuery as MonoBehaviour;
                spawnPos = component.transform.position;
                Destroy(component.gameObject);
                break;
            }
        }
        return base.CreateLogicGo(spawnPos, preObject);
    }




}
