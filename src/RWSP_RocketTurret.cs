using UnityEngine;

/// <summary>
/// Fires a following rocket from the pool, turned to Target first when AimingAtTarget.
/// </summary>
public class RWSP_RocketTurret : MonoBehaviour
{
    public Transform Target;
    public bool AimingAtTarget;
    public float damage;

    public void FireRocketTurret()
    {
        if (AimingAtTarget)
            transform.LookAt(Target.position);
        PoolHandler.Instance.getEnemyRocket(transform.position).followFire(damage);
    }
}
