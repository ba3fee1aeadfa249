/*
 * Base for bomb logic, where BeginBoom stores the user in holder before calling OnBeginBoom.
 */
using UnityEngine;

public abstract class Logic_BoomBase:Logic
{
    protected GameObject holder;
    protected abstract void OnBeginBoom();
    public void BeginBoom(GameObject user)
    {
        holder = user;
        OnBeginBoom();
    }
}
