/*
 * Holds the player's health, lowers it with each hit down to zero, and on the hit that kills sets
 * the shared game-over flag.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public PlayerControlScript controlScript;

    private float health = STATCONSTANTS.MAX_HEALTH;

    public void setDamage(float damage, bool flag)
    {
        // A dead player takes no more damage, so the game-over step runs only once.
        if (isPlayerDead())
            return;
        // Clamped at 0, so a hit of 10 on 5 health leaves 0, not -5.
        health = Mathf.Max(health - damage, 0);
        if (isPlayerDead())
        {
            Constants.isGameOver = true;
            Debug.Log("Game Over");
        }
    }

    public bool isPlayerDead()
    {
        return health <= 0;
    }
}
