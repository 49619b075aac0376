/*
 * Knife stickman on EnemyScript; unlike the other stickmen, it has no first-spawn HUD
 * announcement. When PreferenceManager.getGameTutorialShowin() returns false, its spawn health is
 * halved early on, then it runs onSpawn and calls Methods.emitParticles with false. Its death
 * counts and logs a soldier kill like the others.
 */
using UnityEngine;

public class StickmanKnife : EnemyScript
{
    Vector3 baseGunScale;
    public AudioSource fireSound;

    public void playStepSound()
    {
    }

    public void onStickmanKnifeSpawn(float pHealth)
    {
        if (!PreferenceManager.getGameTutorialShowin())
        {
            // KillCountSoldiers counts kills of every stickman type, so with 0 or 1 kills a spawn
            // at 80 health gets 40, and from two kills on it keeps the full 80.
            switch (Constants.KillCountSoldiers)
            {
                case 0:
                    pHealth /= 2;
                    break;
                case 1:
                    pHealth /= 2;
                    break;
                default:
                    break;
            }
        }
        onSpawn(pHealth);

        Methods.emitParticles(particlesE, false);
    }

    public override void OnStartingFire()
    {
    }


    public override void OnGunFired()
    {
        base.OnGunFired();
    }


    public override void playDeathAnimation()
    {
        Constants.KillCountSoldiers++;
        GAManager.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber() + ":StikcmansKilled" + Constants.KillCountSoldiers);
        base.playDeathAnimation();
        animScript.setAnimState(StickmanAnimationController.AnimState.DEATH);
        Methods.emitParticles(particlesE, true);
    }
}
