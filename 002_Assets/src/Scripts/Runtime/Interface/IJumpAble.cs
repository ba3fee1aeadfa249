/*
 * Jump contract: start a jump in a direction and report success, cancel it, ask about ground and
 * jump state, and get or set fall speed.
 */
using UnityEngine;

public interface IJumpAble
{
    bool Jump(Vector3 jumpDirection);
    
    void CancelJump();

    bool IsOnGround();

    void SetFallSpeed(float speed);
    
    float GetFallSpeed();
    
    bool IsJump();
}
