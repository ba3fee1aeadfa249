/*
 * Spawns the item data's ground item when a scene is entered. It is placed at this object's
 * position or, with sticking on, at the ground hit by a downward raycast. The editor gizmo marks
 * the same point.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.Utility;
using UnityEngine;


public class GroundItemSpawner :MonoBehaviour, ISceneEnter
{
    public     GARMERO.Item.ItemData   ItemData;
    public LayerMask GroundLayer;
    public bool      isStickGround;

    public void OnSceneEnter(SceneType sceneType)
    {
        ItemData.CreateGroundItem(HitGround());
    }

    Vector3 HitGround()
    {
        if (isStickGround)
        {
            // Casting from 10 units up over a 100-unit ray finds ground from 10 units above to 90
            // units below; a miss falls back to the object position.
            Physics.Raycast(transform.position + Vector3.up * 10, Vector3.down, out var hit, 100, GroundLayer);

            if (hit.collider != null)
            {
                return hit.point;
            }
        }

        return transform.position;
    }


    private void OnDrawGizmosSelected()
    {
        var point = HitGround();
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(point, 0.5f);
    }
}
