/*
 * Struct that only holds a reference to an equipment game object, set through its constructor.
 */
using UnityEngine;

public struct ToolEquipment
{
    public GameObject equipment;

    public ToolEquipment(GameObject equipment)
    {
        this.equipment = equipment;
    }
}
