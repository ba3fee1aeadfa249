/*
 * Plain struct describing how one limb is built: its name and component Type, an optional hinge
 * joint with an anchor, a connected anchor and a rigidbody named by string, an optional 2D
 * collider size and offset, an optional rigidbody, and an optional health value.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

public struct LimbData
{
    public string LimbName;
    public Type LimbType;

    public bool IsHingeJoint;

    public string AnchorRigid;

    public Vector3 Anchor;
    public Vector3 ConnectAnchor;

    public bool IsCollider;

    public Vector2 ColliderSize;
    public Vector2 COlliderOffset;

    public bool IsRigidy;

    public bool IsHealth;

    public int HealthValue;
}
