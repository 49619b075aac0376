/*
 * Boss axe stickman built on EnemyScript. Spawning runs onSpawn and calls Methods.emitParticles
 * with false. If PreferenceManager.IsEnemey7 is false, it sets the flag and the HUD announces the
 * unit under its display name.
 */
using UnityEngine;

public class StickmanBossAxe : EnemyScript
{
    Vector3 baseGunScale;
    public AudioSource fireSound;

    public void playStepSound()
    {
    }

    public void onStickmanBossAxeSpawn(float pHealth)
    {
        onSpawn(pHealth);
        Methods.emitParticles(particlesE, false);
        if (!PreferenceManager.IsEnemey7)
        {
            PreferenceManager.IsEnemey7 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hudScript = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Boss Stickman Axe";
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
        // Counted before logging, so the design event's number already includes this kill, as in
        // Level5:StikcmansKilled1 for the first kill at level 5.
        Constants.KillCountSoldiers++;
        GAManager.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber() + ":StikcmansKilled" + Constants.KillCountSoldiers);
        base.playDeathAnimation();
        animScript.setAnimState(StickmanAnimationController.AnimState.DEATH);
        Methods.emitParticles(particlesE, true);
    }
}
