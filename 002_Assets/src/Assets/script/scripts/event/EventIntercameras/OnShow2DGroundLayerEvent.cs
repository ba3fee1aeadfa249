/*
 * Event payload naming a 2D ground collider, the object that needs it and an ID; the constructor
 * sets all three fields.
 */
using GARMERO;
using GARMERO.Item;
using UnityEngine;

public struct OnShow2DGroundLayerEvent
{
    public Collider2D GroundCollider2D;
    public GameObject Needer;
    public int ID;

    public OnShow2DGroundLayerEvent(GameObject needer, Collider2D groundCollider2D, int id)
    {
        GroundCollider2D = groundCollider2D;
        Needer = needer;
        ID = id;
    }
}
