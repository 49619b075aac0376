/*
 * Orange shark variant: once the base death handling has run, it adds a bonus from
 * Methods.getRandomNumber(17, 20) to Constants.killBonus and increments killcount_shark1. It then
 * starts showParticles, which plays deathSound and shows the particle object after a zero-second
 * wait. OnOrangeSharkSpawn only forwards to onSpawn.
 */
using System.Collections;
using UnityEngine;

public class OrangeSharkScript : BaseSharkScript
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

    public void OnOrangeSharkSpawn(float pHealth, bool killShot)
    {
        onSpawn(pHealth, killShot);
    }
}
