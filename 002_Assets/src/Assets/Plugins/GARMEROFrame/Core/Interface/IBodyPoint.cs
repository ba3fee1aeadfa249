/*
 * Maps each BodyPointType to a Transform and manages the children under it; RemoveChild returns
 * the removed transform and takes an optional child argument.
 */
using GARMERO.Data;
using UnityEngine;

public interface IBodyPoint : IInterface
{
    Transform GetBodyPoint(BodyPointType bodyPointType);
    void AddChild(BodyPointType bodyPointType, Transform child);
    Transform RemoveChild(BodyPointType bodyPointType, Transform child = null);
    void ClearChilds(BodyPointType bodyPointType);
    int GetChildCount(BodyPointType bodyPointType);
}
