/*
 * Creates a dropped object at a position, hands it out through an out parameter, and returns its
 * pool link.
 */
using UnityEngine;

public interface ILinkToGroundLogic
{
    ILinkToPool CreateDropThing(Vector3 pos, out GameObject dropthing);
}
