using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled shot: flies forward; its first contact or the end of its life leaves its explosion there.
/// </summary>
public class Bullet : MonoBehaviour
{
    public Explosion explosionPrefab;
    public float speed = 40f;
    public float lifeTime = 2f;

    bool done;

    void OnEnable()
    {
        done = false;
        StartCoroutine("lifeRoutine");
    }

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    IEnumerator lifeRoutine()
    {
        yield return new WaitForSeconds(lifeTime);
        explode();
    }

    void OnTriggerEnter(Collider other)
    {
        if (done || other.GetComponent<Bullet>() != null || other.GetComponent<Explosion>() != null)
            return;
        // Explosions do not hurt sharks, so the bullet damages them itself.
        BaseSharkScript shark = other.GetComponent<BaseSharkScript>();
        if (shark == null && other.transform.parent != null)
            shark = other.transform.parent.GetComponent<BaseSharkScript>();
        if (shark != null)
            shark.setDamage(Constants.LASER_DAMAGE);
        explode();
    }

    void explode()
    {
        if (done)
            return;
        done = true;
        explosionPrefab.Spawn(transform.position, Quaternion.identity);
        this.Recycle();
    }
}
