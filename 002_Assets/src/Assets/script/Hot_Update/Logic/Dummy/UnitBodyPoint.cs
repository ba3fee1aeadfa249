/*
 * Keeps named attachment points on a unit and tracks the transforms parented to each through this
 * component. Awake builds a lookup from the serialized slot list; adding a child parents it under
 * the slot's transform and records it, while removing or clearing unparents it to the scene root.
 * Hide detaches every tracked child from every slot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UnitBodyPoint : UnitBase, IBodyPoint
{
    [SerializeField]
    private List<BodyPointData> SlotsPos;
    /// <summary>
    /// Per slot type: the anchor transform plus the children attached through AddChild.
    /// </summary>
    private Dictionary<BodyPointType, TransformChidData> bodyPoints;

    private void Awake()
    {
        // ToDictionary throws on a duplicate SlotName, so each slot type may appear only once in
        // SlotsPos.
        bodyPoints = SlotsPos.ToDictionary(
            p => p.SlotName,
            p => new TransformChidData{_transform=p.Transform, chils=new List<Transform>()}
            );    
    }

    public Transform GetBodyPoint(BodyPointType name)
    {
        if (bodyPoints.TryGetValue(name, out var _bodyPoint))
        {
            return _bodyPoint._transform;
        }
        return null;
    }

    /// <summary>
    /// The type must be registered, since the indexer throws otherwise. The struct copy shares the
    /// same list, so the Add reaches the stored entry.
    /// </summary>
    public void AddChild(BodyPointType bodyPointType, Transform child)
    {
        var bodyPoint = bodyPoints[bodyPointType];
        child.SetParent(bodyPoint._transform);
        bodyPoint.chils.Add(child);
    }

    /// <summary>
    /// With no child given, the earliest-added child is detached and returned, or null if none
    /// remain; a given child is removed from the list, unparented and returned.
    /// </summary>
    public Transform RemoveChild(BodyPointType bodyPointType, Transform child=null)
    {
        if (child==null&&bodyPoints[bodyPointType].chils.Count>0)
        {
            var firstChild= bodyPoints[bodyPointType].chils[0];
            bodyPoints[bodyPointType].chils.RemoveAt(0);
            firstChild.parent=null;
            return firstChild;
        }

        if (child==null)
            return null;
        bodyPoints[bodyPointType].chils.Remove(child);
        child.parent = null;
        return child;
    }

    /// <summary>
    /// Unregistered types are ignored here and in GetChildCount, which returns 0 for them.
    /// </summary>
    public void ClearChilds(BodyPointType bodyPointType)
    {
        if (!bodyPoints.ContainsKey(bodyPointType))
        {
            return;
        }
        var bodyPoint = bodyPoints[bodyPointType];
        foreach (var child in bodyPoint.chils)
        {
            child.parent = null;
        }
        bodyPoint.chils.Clear();
    }

    public int GetChildCount(BodyPointType bodyPointType)
    {
        if (!bodyPoints.ContainsKey(bodyPointType))
        {
            return 0;
        }
        return bodyPoints[bodyPointType].chils.Count;
    }

    public override void Show()
    {
        
    }

    private void ClearAll()
    {
        foreach (var bpair in bodyPoints)
        {
            foreach (var child in bpair.Value.chils)
            {
                child.parent = null;
            }

            bpair.Value.chils.Clear();
        }        
    }

    public override void Hide()
    {
        ClearAll();
    }

    private struct TransformChidData
    {
        public Transform _transform;
        public List<Transform> chils;
    }
}
