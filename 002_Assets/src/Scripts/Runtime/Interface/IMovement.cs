/*
 * Movement contract: enable or disable with a controller state and a permission level that
 * defaults to 1, set a direction with a speed scale that defaults to 1.0, read the direction back,
 * and raise OnMove.
 */
using System;
using UnityEngine;

public interface IMovement : IInterface
{
    event Action OnMove;

    void EnableMovement(ControllerState controllerState = ControllerState.Enabled, int permission = 1);
    
    void SetDirection(Vector3 direction, float speedScale = 1.0f);

    Vector3 GetDirection();
}
