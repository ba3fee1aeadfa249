/*
 * Walking movement: move and report a result, order a move, compare facing with movement, and set
 * the position.
 */
using UnityEngine;

internal interface IWalkAble : IMovement
{
    bool Move();

    void OrderMove();

    bool IsFaceMoveSame();

    void SetPosition(Vector3 pos);
}
