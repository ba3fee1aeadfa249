/*
 * Editor helper that snaps this object onto the ground while it is selected, by raycasting down
 * onto the chosen layers.
 */
using UnityEngine;

public class ToolStickGround : MonoBehaviour
{
    public LayerMask GroundLayer;

    void  OnDrawGizmosSelected()
    {
        // The ray starts 10 units above and runs 100 units, so ground up to 90 units below the
        // object is found.
        Physics .Raycast(transform.position+ Vector3.up *10,Vector3.down,out var hit,100,GroundLayer);

        if (hit.collider != null)
        {
            // The object moves, so the line below starts from the new position.
            this.gameObject.transform.position = hit.point;
            
                   
            Debug.DrawLine(transform.position+ Vector3.up *10,hit.point);
        }
        else
        {
            Debug.DrawRay(transform.position+ Vector3.up *10,Vector3.down);
        }
    }


}
