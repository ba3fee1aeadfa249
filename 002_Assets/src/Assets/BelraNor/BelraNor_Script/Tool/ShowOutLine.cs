/*
 * Draws the attached BoxCollider's box as a scene-view gizmo, either solid or wireframe depending
 * on IsWire.
 */
using UnityEngine;

namespace GameMain.Tool
{
    public class ShowOutLine : MonoBehaviour
    {
        public Color gizmoColor = Color.yellow;//顏色
        public bool IsWire;//是否為線框

        private void OnDrawGizmos()
        {
            BoxCollider col = GetComponent<BoxCollider>();
            Gizmos.color = gizmoColor;
            // The collider's center and size are local, so this matrix applies position, rotation
            // and lossy scale to line the gizmo up with the collider.
            Matrix4x4 rotationMatrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
            Matrix4x4 oldMatrix = Gizmos.matrix;
            Gizmos.matrix = rotationMatrix;
            if (IsWire)
                Gizmos.DrawWireCube(col.center, col.size);
            else
                Gizmos.DrawCube(col.center, col.size);
            // Restores the matrix so later gizmos are not drawn in this object's space.
            Gizmos.matrix = oldMatrix;
        }
    }
}
