/*
 * Drives one shark after startMovement. It swims straight at the player until in reach, then bites
 * at a fixed interval, and swims again if the player leaves reach. The loop stops once the player
 * is dead. A kill shot instead ends the routine at first reach, slowing time and opening the head
 * collider.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Swims at the player and bites while in reach; a kill shot instead slows time and opens the head.
/// </summary>
public class SharkMovementScript : MonoBehaviour
{
    public BaseSharkScript shark;
    public SharkAnimScript anim;
    public float speed = 5f;
    public float attackDistance = 4f;
    public float biteInterval = 1.5f;
    public float biteDamage = 10f;

    bool killShot;
    Transform player;

    /// <summary>
    /// Needs an active object tagged Player; stopMovement stops every routine started under this
    /// name.
    /// </summary>
    public void startMovement(bool isKillShot)
    {
        killShot = isKillShot;
        player = Methods.getPlayer().transform;
        StartCoroutine("moveRoutine");
    }

    public void stopMovement()
    {
        StopCoroutine("moveRoutine");
    }

    bool inReach()
    {
        // Straight-line distance, so a difference in height counts too.
        return Vector3.Distance(transform.position, player.position) <= attackDistance;
    }

    IEnumerator moveRoutine()
    {
        PlayerScript playerScript = player.GetComponent<PlayerScript>();
        while (!playerScript.isPlayerDead())
        {
            anim.playAnimation(SharkAnimScript.AnimState.SWIM, true);
            while (!inReach())
            {
                // At speed 5, a shark 30 units away reaches the 4-unit distance in about 5.2
                // seconds of game time.
                transform.LookAt(player.position);
                transform.position += transform.forward * speed * Time.deltaTime;
                yield return Methods._sync(this);
            }
            anim.playAnimation(SharkAnimScript.AnimState.ATTACK, true);
            // With a kill shot, time drops to a tenth and the head collider opens, and the routine
            // ends without any bites.
            if (killShot)
            {
                Time.timeScale = 0.1f;
                shark.enableHeadcollider();
                yield break;
            }
            // With the defaults, each 1.5 s of scaled time in reach deals 10 damage; the wait also
            // halts while the game is paused.
            while (inReach() && !playerScript.isPlayerDead())
            {
                shark.playBiteSound();
                playerScript.setDamage(biteDamage, false);
                yield return new WaitForSeconds(biteInterval);
            }
        }
    }
}
