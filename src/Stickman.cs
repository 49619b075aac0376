/*
 * Stickman enemy built on EnemyScript. onStickmanSpawn runs the shared onSpawn and calls
 * Methods.emitParticles with false. While PreferenceManager.IsEnemey2 is still false, it sets the
 * flag and has the HUD announce the unit by name, so the announcement happens once.
 */
using UnityEngine;

public class Stickman : EnemyScript
{
    Vector3 baseGunScale;
    public AudioSource fireSound;

    public void playStepSound()
    {
    }

    public void onStickmanSpawn(float pHealth)
    {
		onSpawn(pHealth);
        Methods.emitParticles(particlesE, false);
        if (!PreferenceManager.IsEnemey2)
        {
            PreferenceManager.IsEnemey2 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hudScript = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Stickman Blade(Runner)";
            hudScript.onNewUnitSpawn();
        }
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
        // The counter rises before the event string is built, so at level 3 the first kill logs
        // Level3:StikcmansKilled1.
        Constants.KillCountSoldiers++;
        GAManager.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber() + ":StikcmansKilled" + Constants.KillCountSoldiers);
        base.playDeathAnimation();
        animScript.setAnimState(StickmanAnimationController.AnimState.DEATH);
        Methods.emitParticles(particlesE, true);
    }
}
