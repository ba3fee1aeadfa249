/*
 * Records and restores a zombie prefab's limb setup. Confirm scans the prefab's children and
 * stores one LimbData for each child carrying a LimbBase. Each entry holds the limb type and name,
 * box collider size and offset, rigidbody presence, hinge anchors with the connected body's name,
 * and max health. ReSearch replays that list onto the prefab, finding each limb by its stored name
 * and adding or reusing components. Because the link is only by name, ReSearch needs a filled
 * LimbDatas and matching child names.
 */
using System.Collections.Generic;
using GARMERO.Combat;
using GARMERO.GameProgress;
using UnityEngine;
using Welvavel;

[CreateAssetMenu(fileName = "ZombieBodyData", menuName = "GameMain/Zombie/ZombieBodyData", order = 1)]
public class ZombieBodyData : ScriptDataBase
{ 
    public List<LimbData> LimbDatas;
    public GameObject ZombiePrefab;

    public void Confirm()
    {
        // Earlier entries are discarded, so the list reflects only the current prefab.
        LimbDatas = new List<LimbData>();
        var children = MyTools.GetAllChild(ZombiePrefab.transform);
        for (var i = 0; i < children.Count; i++)
        {
            var obj = children[i];
            var limb = obj.GetComponent<LimbBase>();
            var collider = obj.GetComponent<BoxCollider2D>();
            var h = obj.GetComponent<HingeJoint2D>();
            // A hinge with no connected body is stored with an empty AnchorRigid name.
            var connectedBody = h != null ? h.connectedBody : null;
            var health = obj.GetComponent<UnitBattleHealth>();
            // Children without a LimbBase are not recorded; a limb lacking UnitBattleHealth gets
            // HealthValue 1 through Unity's object-to-bool check.
            if (limb != null)
            {
                LimbDatas.Add(new LimbData
                {
                    LimbType = limb.GetType(), LimbName = obj.gameObject.name, IsCollider = collider != null,
                    ColliderSize = collider != null ? collider.size : Vector2.zero,
                    COlliderOffset = collider != null ? collider.offset:Vector2.zero,
                    IsRigidy = (obj.GetComponent<Rigidbody2D>() != null),
                    IsHingeJoint = h != null,
                    AnchorRigid = connectedBody != null ? connectedBody.gameObject.name : "",
                    Anchor=h!=null?(Vector3)h.anchor:Vector3.zero,
                    ConnectAnchor = h!=null?(Vector3)h.connectedAnchor:Vector3.zero,
                    IsHealth = health!=null,HealthValue = ((bool)health? health.MaxHealth:1),
                    
                });
            }
        }
    }

    public void ReSearch()
    {
        for (var i = 0; i < LimbDatas.Count; i++)
        {
            var data = LimbDatas[i];
            var obj = ZombiePrefab.transform.FindDeep(data.LimbName);
            if (obj == null)
            {
                // Limbs whose names are no longer found are skipped.
                continue;
            }

            if (data.IsCollider)
            {
                var c = (obj.gameObject.AddOrGetComponent<BoxCollider2D>());
                c.size = data.ColliderSize;
                c.offset = data.COlliderOffset;
            }

            if (data.IsRigidy)
            {
                var r2d = obj.gameObject.AddOrGetComponent<Rigidbody2D>();
                // Restored rigidbodies are set kinematic whatever their recorded state.
                r2d.isKinematic = true;
            }

            if (data.IsHingeJoint)
            {
                var h = obj.gameObject.AddOrGetComponent<HingeJoint2D>();
                // Auto-configure is turned off so the stored connected anchor is kept.
                h.autoConfigureConnectedAnchor = false;
                h.useLimits = false;
                // An empty name leaves the joint's connected body untouched.
                if (data.AnchorRigid.Length > 0)
                {
                    h.connectedBody = ZombiePrefab.transform.FindDeep(data.AnchorRigid).GetComponent<Rigidbody2D>();
                }

                h.anchor = data.Anchor;
                h.connectedAnchor = data.ConnectAnchor;
            }

            // The limb component is added by its recorded runtime Type.
            obj.gameObject.AddOrGetComponent(data.LimbType);
            obj.gameObject.AddOrGetComponent<UnitCollider2DIn3DSpace>();
            if (data.IsHealth)
            {
                // Max health is written only for limbs recorded with health.
                obj.gameObject.AddOrGetComponent<UnitBattleHealth>().MaxHealth = data.HealthValue;
            }

            obj.gameObject.AddOrGetComponent<UnitCombatFxSound>();
        }
    }
}
