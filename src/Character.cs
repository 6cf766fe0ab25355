/*
 * Abstract base for characters with health: it stores max and current health and leaves damage,
 * shooting, ammo updates, death and health reads to subclasses.
 */
using UnityEngine;

public abstract class Character : MonoBehaviour
{

    public float max_health,
        current_health;

    public abstract float Max_Health {
        get;
        set;
    }

    public abstract float Current_Health {
        get;
        set;
    }

    public abstract void Damage(float damageAmount = 0);

    public abstract void Shoot();

    public abstract void Update_Ammo();

    public abstract void Death();

    public abstract float Get_Current_Health();
}
