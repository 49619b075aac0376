using System.Collections;
using UnityEngine;

/// <summary>
/// Falls under gravity for the given time, then explodes where it is and recycles.
/// </summary>
public class AirStrikeBomb : MonoBehaviour
{
    public Explosion explosionPrefab;

    Vector3 velocity;
    float fallTime;

    public void dropBomb(float seconds)
    {
        velocity = Vector3.zero;
        fallTime = seconds;
        StartCoroutine("fall");
    }

    IEnumerator fall()
    {
        float t = 0f;
        while (t < fallTime)
        {
            yield return null;
            t += Time.deltaTime;
            velocity += Physics.gravity * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
        }
        explosionPrefab.Spawn(transform.position, Quaternion.identity);
        this.Recycle();
    }
}
