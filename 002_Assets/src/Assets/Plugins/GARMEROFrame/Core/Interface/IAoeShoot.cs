/*
 * Adds an area shot and its reload on top of IAttackAble.
 */
using UnityEngine;
using GARMERO.Data;

public interface IAoeShoot:IAttackAble
{
    void AoeShoot();
    void AoeReload();
}
