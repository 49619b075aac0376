/*
 * Boss shark variant with jaw tweens and boss-kill achievements. OnBossSpawn sets
 * Constants.isBossShark before onSpawn, so after death the base recycleSelf calls the spawn
 * manager's tutorialLevelComplete. Its death adds the same random kill bonus and kill count as the
 * other sharks and shows particles. It then raises the stored boss kill count and checks that
 * count for achievements.
 */
using System.Collections;
using UnityEngine;

public class BossSharkScript : BaseSharkScript
{
    public Transform LowerJaw, UpperJaw;

    /// <summary>
    /// Loops forever, opening for one second and closing for one second, until the coroutine is
    /// stopped.
    /// </summary>
    public IEnumerator MouthAnimTest()
    {
        while (true)
        {
            OpenMouth();
            yield return new WaitForSeconds(1f);
            CloseMouth();
            yield return new WaitForSeconds(1f);

        }
    }

    public override void playDeathAnimation()
    {
        
        base.playDeathAnimation();
        
        Constants.killBonus = Constants.killBonus + Methods.getRandomNumber(17, 20);
        Constants.killcount_shark1++;
        StartCoroutine("showParticles");

        // The stored count is raised before bossAchievements reads it, so the kill just made is
        // included in the check.
        PreferenceManager.IncBossKills();
        bossAchievements();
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

    public void OnBossSpawn(float pHealth, bool killShot)
    {
        Constants.isBossShark = true;
        onSpawn(pHealth, killShot);
    }

    public void OpenMouth()
    {
        // Both jaws rotate about local z over one second, the lower one to -50 degrees and the
        // upper one to 35; CloseMouth brings both back to 0.
        LeanTween.rotateLocal(LowerJaw.gameObject, Vector3.forward * -50, 1f);
        LeanTween.rotateLocal(UpperJaw.gameObject, Vector3.forward * 35, 1f);
    }

    public void CloseMouth()
    {
        LeanTween.rotateLocal(LowerJaw.gameObject, Vector3.forward * 0, 1f);
        LeanTween.rotateLocal(UpperJaw.gameObject, Vector3.forward * 0, 1f);
    }


    void bossAchievements()
    {
        int bossKills = PreferenceManager.GetBossKills();
        // Only the exact counts 2, 5, 10 and 20 unlock anything; a count of 3 or 21 falls to
        // default and unlocks nothing.
        switch (bossKills)
        {
            case 2:
                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_BOSS_KILLS_2");
                break;
            case 5:
                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_BOSS_KILLS_5");
                break;
            case 10:
                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_BOSS_KILLS_10");
                break;
            case 20:
                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_BOSS_KILLS_20");

                break;
            default:
                break;
        }

    }


}
