/*
 * Pushes the unit's Rigidbody2D by damage knockback and caps its speed on every physics step.
 */
using GameMain;
using GARMERO.Combat;
using UnityEngine;

public class UnitGetForce : UnitBase, IGetForceAble
{
    private Rigidbody2D _rigidbody2D;
    public float maxSpeed = 10;

    private void Awake()
    {
        _rigidbody2D = base.GetComponent<Rigidbody2D>();
    }

    public override void Show()
    {
    }

    public override void Hide()
    {
    }

    public void GetForce(DamageInfo damageInfo)
    {
        // The force is direction times strength. Awake must have found a Rigidbody2D on this
        // object.
        _rigidbody2D.AddForce(damageInfo.direction * damageInfo.strenth);
    }

    private void FixedUpdate()
    {
        // A velocity above maxSpeed is rescaled to exactly maxSpeed with its direction kept, so 15
        // becomes 10 with the default.
        if (_rigidbody2D.linearVelocity.magnitude > maxSpeed)
        {
            _rigidbody2D.linearVelocity = _rigidbody2D.linearVelocity.normalized * maxSpeed;
        }
    }
}
