/*
 * Holds one public flag for whether the player's movement is disabled.
 */
using UnityEngine;

public class PlayerControlScript : MonoBehaviour
{
    public bool isMovementDisabled;
}
