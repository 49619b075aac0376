/*
 * Black shark variant: after the base death handling it adds Methods.getRandomNumber(17, 20) to
 * Constants.killBonus, counts the kill in killcount_shark1, and starts showParticles, which plays
 * deathSound and turns on the particle object after a zero-second wait. OnBlackSharkSpawn simply
 * forwards to onSpawn.
 */
using System.Collections;
using UnityEngine;

public class BlackSharkScript : BaseSharkScript
{
    public override void playDeathAnimation()
    {
        base.playDeathAnimation();
        Constants.killBonus = Constants.killBonus + Methods.getRandomNumber(17, 20);
        Constants.killcount_shark1++;        
        StartCoroutine("showParticles");
    }

    IEnumerator showParticles()
    {
        yield return new WaitForSeconds(0f);
        Methods.playSound(deathSound);
        if (particles != null)
        {
            particles.gameObject.SetActive(true);
        }
    }

    public override void OnStartingFire()
    {
        base.OnGunFired();
    }

    public void OnBlackSharkSpawn(float pHealth, bool killShot)
    {
        onSpawn(pHealth, killShot);
    }
}
