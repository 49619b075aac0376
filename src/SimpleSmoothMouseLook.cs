using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Simple smooth mouse look.
///
/// Rotates this object from the smoothed mouse axes (pitch and yaw), with customizable
/// clamping, sensitivity and smoothing. Holding the left mouse button spawns bullets
/// at a fixed fire rate; the rotation is skipped on the frame a bullet is fired.
/// </summary>
[AddComponentMenu("Camera/Simple Smooth Mouse Look ")]
public class SimpleSmoothMouseLook : MonoBehaviour
{
    public Bullet bulletPrefab;

    private Vector2 _mouseAbsolute;
    private Vector2 _smoothMouse;

    public Vector2 targetDirection;
    public Vector2 targetCharacterDirection;

    public Vector2 clampInDegrees = new Vector2(360, 180);
    public Vector2 sensitivity = new Vector2(2f, 2f);

    public Vector2 smoothing = new Vector2(3, 3);

    /// <summary>
    /// Set on a firing frame; that frame leaves the rotation untouched and the flag is then
    /// cleared.
    /// </summary>
    private bool missFrame;

    /// <summary>
    /// At most one bullet every 0.5 seconds while the button is held.
    /// </summary>
    private const float FIRE_RATE = 0.5f;
    private bool canFire = true;

    // Use this for initialization
    void Start()
    {
        targetDirection = transform.localRotation.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0) && canFire)
        {
            bulletPrefab.Spawn(transform.position, transform.rotation);
            missFrame = true;
            canFire = false;
            // Started by name; canFire stays false until enableFire finishes its wait.
            StartCoroutine("enableFire");
        }

        // unwrap the saved rotation angles into a quaternion
        Quaternion actionCameraRotation = Quaternion.Euler(targetDirection);
        
        Quaternion targetCharacterOrientation = Quaternion.Euler(targetCharacterDirection);

        // get the smooth mouse inputs
        var mouseDeltaDir = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
        // Raw input is pre-multiplied by smoothing, so the lerp by 1/smoothing keeps the net gain
        // at sensitivity.
        mouseDeltaDir = Vector2.Scale(mouseDeltaDir,
            new Vector2(sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));

        // linearly interpolate the smooth angle
        _smoothMouse.x = Mathf.Lerp(_smoothMouse.x, mouseDeltaDir.x, 1f / smoothing.x);
        _smoothMouse.y = Mathf.Lerp(_smoothMouse.y, mouseDeltaDir.y, 1f / smoothing.y);
        // Smoothed deltas accumulate into absolute angles and are never reset.
        _mouseAbsolute += _smoothMouse;


        // if the limit is below 360 degrees, clamp the rotation to it
        if (clampInDegrees.x < 360)
        {
            // With a 360 limit no clamp applies; e.g. a 180 limit keeps yaw between -90 and 90.
            _mouseAbsolute.x = Mathf.Clamp(_mouseAbsolute.x, -clampInDegrees.x * 0.5f, clampInDegrees.x * 0.5f);
        }
        
        // figure out the pitch rotation of the camera based on the cursor smooth mouse
        Quaternion pitchRotation = Quaternion.AngleAxis(-_mouseAbsolute.y, actionCameraRotation * Vector3.right);

        if (!missFrame)
        {
            transform.localRotation = pitchRotation;
        }

        // if the limit is below 360 degrees, clamp the rotation to it
        if (clampInDegrees.y < 360)
        {
            // Pitch is clamped after the pitch rotation is built, so the clamp takes effect from
            // the next frame.
            _mouseAbsolute.y = Mathf.Clamp(_mouseAbsolute.y, -clampInDegrees.y * 0.5f, clampInDegrees.y * 0.5f);
        }

        if (!missFrame)
        {
            // Camera rotation
            transform.localRotation = transform.localRotation * actionCameraRotation;
        }


        // figure out the yaw rotation based on the cursor smooth mouse
        Quaternion yawRotation = Quaternion.AngleAxis(_mouseAbsolute.x,
            transform.InverseTransformDirection(Vector3.up));

        // apply the yaw rotation
        if (!missFrame)
        {
            transform.localRotation *= yawRotation;
        }

       // Cleared every frame, so only the frame of the shot is skipped.
       missFrame = false;
    }

    IEnumerator enableFire()
    {
        yield return new WaitForSeconds(FIRE_RATE);
        canFire = true;
    }
}
