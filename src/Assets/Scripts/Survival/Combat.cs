/*
 * Base class whose ApplyDamage does nothing unless a subclass overrides it.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]

public class Combat
{
    public GameObject DamageTextLoc;
    public virtual void ApplyDamage(float amount)
    {

    }
}
