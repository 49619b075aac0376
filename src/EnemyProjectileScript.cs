using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy shot: a straight shot flies at where the player was when fired and recycles after range;
/// a following shot keeps steering at the player. Reaching the player deals the damage.
/// </summary>
public class EnemyProjectileScript : MonoBehaviour
{
    public float speed = 20f;
    public float range = 60f;
    public float hitDistance = 1.5f;

    float damage;
    bool follow;
    Vector3 direction;
    float travelled;
    Transform player;

    public void straightFire(float pDamage)
    {
        fire(pDamage, false);
    }

    public void followFire(float pDamage)
    {
        fire(pDamage, true);
    }

    void fire(float pDamage, bool pFollow)
    {
        damage = pDamage;
        follow = pFollow;
        player = Methods.getPlayer().transform;
        direction = (player.position - transform.position).normalized;
        travelled = 0f;
        StartCoroutine("fly");
    }

    IEnumerator fly()
    {
        while (true)
        {
            if (Vector3.Distance(transform.position, player.position) <= hitDistance)
            {
                player.GetComponent<PlayerScript>().setDamage(damage, false);
                break;
            }
            if (!follow && travelled >= range)
                break;
            if (follow)
                direction = (player.position - transform.position).normalized;
            transform.rotation = Quaternion.LookRotation(direction);
            float step = speed * Time.deltaTime;
            transform.position += direction * step;
            travelled += step;
            yield return Methods._sync(this);
        }
        this.Recycle();
    }
}
