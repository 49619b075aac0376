using UnityEngine;

/// Keep the object at a specific global rotation.
public class FixedRotation : MonoBehaviour
{
    private Quaternion rotation;
    void Awake() { rotation = transform.rotation; }

    /// <summary>
    /// Resetting in LateUpdate cancels out any rotation the parent or other scripts applied during
    /// the frame.
    /// </summary>
    void LateUpdate() { transform.rotation = rotation; }
}
