/*
 * Declares operations to show, remove and clear a 2D ground.
 */
using UnityEngine;

public interface I2DColliderIn3DSpace
{
    void Show2DGround();
    void Remove2DGround();
    void ClearGround();
}
