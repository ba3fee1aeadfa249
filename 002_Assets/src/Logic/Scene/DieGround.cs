/*
 * Kills any object entering this trigger that exposes IDieAble, passing a default DamageInfo.
 */
using UnityEngine;

public class DieGround : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        other.gameObject.TryGetInterfaceRunAction<IDieAble>(idie =>
        {
            idie.Die(new DamageInfo());
        });
    }
}
