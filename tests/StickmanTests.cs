/*
 * Runs stickman soldiers in a built level: a blade runner chasing, attacking, hit and killed by a
 * headshot; an axe thrower's single announcement and landing hit; kill counting, head-shot totals
 * and achievements after sign-in; knife soldiers' health before the tutorial; and the commando's
 * turn, gun squash and pay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StickmanTests : Scene
{
    [Fact]
    public void StickmanChasesAttacksIsHurtAndDies()
    {
        Level l = Level.Build();
        Social.localUser.Authenticate(ok => { });
        Engine.Step();
        l.spawnManager.StopCoroutine("spawnRoutine");
        // With two units left, the kill below leaves one.
        LMC.g_enemyUnitsRemaining = 2;
        int killed = 0;
        EnemyScript.OnEnemyKilled += () => killed++;
        l.spawnManager.spawnEnemy(2);
        Stickman s = GameObject.FindWithTag("enemy").GetComponent<Stickman>();
        Animator a = s.GetComponent<Animator>();
        // Type 2 spawns a blade runner with 60 health and puts its name on the new-unit label.
        Assert.Equal(60f, s.health);
        Assert.Equal("Stickman Blade(Runner)", l.hudScript.newUnitLabel.text);
        Engine.Step();
        // After IDLE and a zero hit, isHit has cleared within 0.85 s and self stays enabled.
        s.animScript.setAnimState(StickmanAnimationController.AnimState.IDLE);
        s.setDamage(0f);
        Engine.Run(0.85f);
        Assert.False(a.GetBool("isHit"));
        Assert.True(s.self.enabled);
        // Nine more seconds bring it to 2.8 to 3 units from the player, attacking.
        Engine.Run(9f);
        Assert.InRange(Vector3.Distance(s.transform.position, l.player.transform.position), 2.8f, 3f);
        Assert.True(a.GetBool("isAttack"));
        l.cameraObject.transform.LookAt(s.transform.position);
        // An explosion at the stickman takes 50 of 60, leaving 10; the fill is 28 × 10/60 = 28/6
        // wide.
        ObjectPool.Spawn(l.mouseLook.bulletPrefab.explosionPrefab, s.transform.position, Quaternion.identity);
        Engine.Run(0.07f);
        Assert.Equal(10f, s.health);
        Assert.Equal(28f / 6, Engine.guiDraws[1].position.width, 3);
        s.damage = STATCONSTANTS.MAX_HEALTH;
        // setPlayerDemage with MAX_HEALTH damage kills the player at once.
        s.gameObject.SendMessage("setPlayerDemage");
        Assert.True(l.playerScript.isPlayerDead());
        // An A_Explosion kills it: headshot flag, dead tag, disabled bar, the Level1 analytics
        // event and, signed in, HEAD_SHOT_1.
        ObjectPool.Spawn(Level.explosion("A_Explosion"), s.transform.position, Quaternion.identity);
        Engine.Step();
        Assert.Equal(1, killed);
        Assert.Equal(1, LMC.g_enemyUnitsRemaining);
        Assert.False(s.healthScript.enabled);
        Assert.True(a.GetBool("isHeadshot"));
        Assert.Equal("dead", s.tag);
        Assert.Contains("Level1:StikcmansKilled1", GameAnalytics.sent);
        string[] ids = null;
        Social.LoadAchievements(x => ids = x.Select(i => i.id).ToArray());
        Assert.Equal(new[] { "ACHIEVEMENT_ID_HEAD_SHOT_1" }, ids);
        // The kill-shot flag comes on within 0.35 s of the kill, and the body is deactivated
        // within a further 1.7 s.
        Assert.False(Constants.isKillShot);
        Engine.Run(0.35f);
        Assert.True(Constants.isKillShot);
        Assert.True(s.gameObject.activeSelf);
        Engine.Run(1.7f);
        Assert.False(s.gameObject.activeSelf);
    }

    [Fact]
    public void ThrowerAnnouncedOnceWeaponHitsOnLanding()
    {
        Level l = Level.Build();
        Engine.Step();
        l.spawnManager.spawnEnemy(1);
        // The first axe thrower is announced; a second spawn, after the label is cleared, leaves
        // it empty.
        Assert.Equal("Stickman (Axe Thrower)", l.hudScript.newUnitLabel.text);
        l.hudScript.newUnitLabel.text = "";
        l.spawnManager.spawnEnemy(1);
        Assert.Equal("", l.hudScript.newUnitLabel.text);
        StickmanAxe s = GameObject.FindWithTag("enemy").GetComponent<StickmanAxe>();
        Animator a = s.GetComponent<Animator>();
        s.isWeaponThrower = true;
        s.weaponObject = new GameObject("Axe");
        s.weaponObject.transform.parent = s.transform;
        s.damage = STATCONSTANTS.MAX_HEALTH;
        // The thrown weapon lands between 0.4 and 0.6 s, killing the player; it is then back at
        // local zero with the menu idle flag set, and 1.5 s later the menu attack flag.
        s.gameObject.SendMessage("setPlayerDemage");
        Engine.Run(0.4f);
        Assert.False(l.playerScript.isPlayerDead());
        Engine.Run(0.2f);
        Assert.True(l.playerScript.isPlayerDead());
        Assert.Equal(Vector3.zero, s.weaponObject.transform.localPosition);
        Assert.True(a.GetBool("isMenuIdle"));
        Engine.Run(1.5f);
        Assert.True(a.GetBool("isMenuAttack"));
    }

    // A kill within 0.3 s of the last-unit kill cancels the kill shot.
    [Fact]
    public void KillCountsOnceHeadShotsAtExactCountsSignedInSoldiers()
    {
        Level l = Level.Build();
        Engine.Step();
        l.spawnManager.StopCoroutine("spawnRoutine");
        // Four soldiers of type 0, with the count then set to 3 and KillShots to 4.
        for (int i = 0; i < 4; i++) l.spawnManager.spawnEnemy(0);
        EnemyScript[] e = GameObject.FindGameObjectsWithTag("enemy").Select(g => g.GetComponent<EnemyScript>()).ToArray();
        Engine.Step();
        LMC.g_enemyUnitsRemaining = 3;
        PlayerPrefs.SetInt("KillShots", 4);
        // A second hit on the dead soldier counts nothing more: 2 units left and 5 kill shots.
        e[0].setDamage(100f);
        e[0].setDamage(100f);
        Assert.Equal(2, LMC.g_enemyUnitsRemaining);
        Assert.Equal(5, PreferenceManager.getKillShots());
        Social.localUser.Authenticate(ok => { });
        e[1].enemyType = Constants.EnemyType.VEHICLE;
        // Signed in now, a vehicle kill adds no head shot.
        e[1].setDamage(100f);
        Assert.Equal(5, PreferenceManager.getKillShots());
        Engine.Run(0.1f);
        // e[2] dies 0.1 s after e[1], adding a head shot (6) and leaving isKillShot off 0.4 s
        // later.
        e[2].setDamage(100f);
        Assert.Equal(6, PreferenceManager.getKillShots());
        Engine.Run(0.4f);
        Assert.False(Constants.isKillShot);
        PlayerPrefs.SetInt("KillShots", 9);
        // Going from 9 to 10 unlocks HEAD_SHOT_10 alone; 5 and 6 unlocked nothing.
        e[3].setDamage(100f);
        string[] ids = null;
        Social.LoadAchievements(x => ids = x.Select(i => i.id).ToArray());
        Assert.Equal(new[] { "ACHIEVEMENT_ID_HEAD_SHOT_10" }, ids);
    }

    [Fact]
    public void KnifeHalfHealthFirstTwoKillsBeforeTutorial()
    {
        Level l = Level.Build(0, false);
        Engine.Step();
        for (int i = 0; i < 4; i++)
        {
            // KillCountSoldiers runs 0, 1, 2, 0: the first two knives get half of 40; the third
            // gets full health, and so does the fourth once the tutorial is shown.
            if (i == 3) PreferenceManager.setGameTutorialShown();
            Constants.KillCountSoldiers = i % 3;
            StickmanKnife k = ObjectPool.Spawn(l.spawnManager.stickmanKnifePrefab, Vector3.zero, Quaternion.identity);
            k.onStickmanKnifeSpawn(40f);
            Assert.Equal(i < 2 ? 20f : 40f, k.health);
        }
    }

    [Fact]
    public void CommandoTurns200PerSecondSquashesGunPays8To12()
    {
        Level.Build();
        EnemyCommandoScript p = Level.stickman<EnemyCommandoScript>("Commando");
        p.animator = p.GetComponent<Animator>();
        p.gunObject = Level.make("Gun", "Untagged", p.transform);
        p.gunObject.SetActive(true);
        // Spawned 2 ahead, in 0.5 s it turns 80 to 100°, at 200° a second at most, and enters
        // State 2.
        EnemyCommandoScript c = ObjectPool.Spawn(p, Vector3.forward * 2, Quaternion.identity);
        c.onSpawn(50f);
        Engine.Run(0.5f);
        Assert.InRange(Quaternion.Angle(Quaternion.identity, c.transform.rotation), 80f, 100.1f);
        Assert.Equal(2, c.animator.GetInteger("State"));
        // OnGunFired squashes the gun to (0.7, 1.3, 1), and it is back to one within 0.35 s.
        c.OnGunFired();
        Assert.Equal(new Vector3(0.7f, 1.3f, 1f), c.gunObject.transform.localScale);
        Engine.Run(0.35f);
        Assert.Equal(Vector3.one, c.gunObject.transform.localScale);
        // Death pays 8 to 12, sets State 3, the dead tag and the death sound, and the body no
        // longer turns.
        c.setDamage(100f);
        Assert.InRange(Constants.killBonus, 8, 12);
        Assert.Equal(3, c.animator.GetInteger("State"));
        Assert.Equal("dead", c.tag);
        Assert.True(c.deathSound.isPlaying);
        c.transform.rotation = Quaternion.identity;
        Engine.Run(0.2f);
        Assert.Equal(Quaternion.identity, c.transform.rotation);
    }
}
