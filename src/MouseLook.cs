/*
 * The camera's field of view switches between the value it had on Awake and zoomFieldOfView, and
 * each button raises a static event for any listener. Firing runs as a single coroutine guarded by
 * isFiring, so repeated presses never start a second stream of bullets. SlowThenStopGuns clears
 * that flag and stops the coroutine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// On the main camera: the zoom and fire buttons. Once started, the guns fire a pooled bullet
/// every fireInterval until SlowThenStopGuns.
/// </summary>
public class MouseLook : MonoBehaviour
{
    public Bullet bulletPrefab;
    public float fireInterval = 0.2f;
    public float zoomFieldOfView = 30f;

    public static event System.Action OnZoomPressed, OnZoomUPPressed, OnFirePressed;

    private float normalFieldOfView;
    private bool isFiring;

    void Awake()
    {
        // The Camera must already be on the object; this value is what zoom-up restores.
        normalFieldOfView = GetComponent<Camera>().fieldOfView;
    }

    public void onZoomButton()
    {
        GetComponent<Camera>().fieldOfView = zoomFieldOfView;
        if (OnZoomPressed != null)
            OnZoomPressed();
    }

    public void onZoomUpButton()
    {
        GetComponent<Camera>().fieldOfView = normalFieldOfView;
        if (OnZoomUPPressed != null)
            OnZoomUPPressed();
    }

    public void onFireButton()
    {
        if (OnFirePressed != null)
            OnFirePressed();
        // Only the first press starts the routine; later presses only raise OnFirePressed.
        if (!isFiring)
        {
            isFiring = true;
            StartCoroutine("fireGuns");
        }
    }

    IEnumerator fireGuns()
    {
        while (isFiring)
        {
            // Bullets leave from the camera, facing where it looks.
            bulletPrefab.Spawn(transform.position, transform.rotation);
            yield return new WaitForSeconds(fireInterval);
        }
    }

    public void SlowThenStopGuns()
    {
        StartCoroutine("slowThenStop");
    }

    IEnumerator slowThenStop()
    {
        // At the default 0.2 s, shots come every 0.4 s for half a second, then the interval is
        // restored before the guns stop.
        fireInterval *= 2;
        yield return new WaitForSeconds(0.5f);
        fireInterval /= 2;
        isFiring = false;
        StopCoroutine("fireGuns");
    }
}
