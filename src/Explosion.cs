using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled trigger ("P_Explosion" or "A_Explosion") that recycles itself shortly after each spawn.
/// </summary>
public class Explosion : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine("recycleSelf");
    }

    IEnumerator recycleSelf()
    {
        yield return new WaitForSeconds(0.5f);
        this.Recycle();
    }
}
