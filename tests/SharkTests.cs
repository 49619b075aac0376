/*
 * Plays shark enemies through their lives in a built level: the gray shark's approach, bite,
 * death, sinking and return to the pool; the black shark's kill-shot slow motion; green and orange
 * kill bonuses; and the boss's jaw, health and level completion. Each test spawns through
 * ObjectPool and times events in Engine.Run seconds.
 */
using UnityEngine;
using Xunit;

public class SharkTests : Scene
{
    [Fact]
    public void SharkSwimsBitesIsHurtDiesSinksIsRecycled()
    {
        Level l = Level.Build();
        Engine.Step();
        // Stopping spawnRoutine keeps the level from adding enemies, so counts and the enemy found
        // by tag are only the test's.
        l.spawnManager.StopCoroutine("spawnRoutine");
        int k = 0;
        BaseSharkScript.OnEnemyKilled += () => k++;
        GraySharkScript p = Level.shark<GraySharkScript>("GrayShark");
        p.movement.biteDamage = 50f;
        p.particles = Level.make("Blood", "Untagged", p.transform).AddComponent<ParticleSystem>();
        GraySharkScript s = ObjectPool.Spawn(p, Vector3.forward * 20, Quaternion.identity);
        // 120 health less 30 leaves 90, so the fill is 28 × 90/120 = 21 wide.
        s.OnGrayShark(120f, false);
        s.setDamage(30f);
        Engine.Run(0.07f);
        Assert.Equal(21f, Engine.guiDraws[1].position.width, 3);
        // By about 3.5 s the shark reaches the player and attacks; its 50 bite damage kills the
        // player within a further 1.5 s.
        Engine.Run(3.4f);
        Assert.Equal(SharkAnimScript.AnimState.ATTACK, s.anim.getCurrentAnim());
        Assert.False(l.playerScript.isPlayerDead());
        Engine.Run(1.5f);
        Assert.True(l.playerScript.isPlayerDead());
        // 90 more damage kills it: one OnEnemyKilled, 5 units left, the DEATH clip and a kill
        // bonus of 17 to 20.
        s.setDamage(90f);
        Assert.Equal(1, k);
        Assert.Equal(5, LMC.g_enemyUnitsRemaining);
        Assert.True(s.GetComponent<Animation>().IsPlaying("DEATH"));
        Assert.InRange(Constants.killBonus, 17, 20);
        // About a second after death the blood shows and the shark has sunk to y -10; a second
        // later it is deactivated.
        Engine.Run(1.1f);
        Assert.True(s.particles.gameObject.activeSelf);
        Assert.Equal(-10f, s.transform.position.y, 3);
        Engine.Run(1f);
        Assert.False(s.gameObject.activeSelf);
    }

    [Fact]
    public void KillShotSlowsTimeOpensHeadKillRestoresTime()
    {
        Level.Build();
        Engine.Step();
        BlackSharkScript s = ObjectPool.Spawn(Level.shark<BlackSharkScript>("BlackShark"), Vector3.forward * 10, Quaternion.identity);
        // A kill-shot spawn: after 1.5 s time runs at 0.1, the head collider replaces the body one
        // and the target sprite shows.
        s.OnBlackSharkSpawn(50f, true);
        Assert.False(s.headCollider.enabled);
        Engine.Run(1.5f);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(s.headCollider.enabled && !s.bodyCollider.enabled && s.targetSprite.activeSelf);
        // In the tutorial kill shot a hit does not kill; outside it the same 50 kills, restoring
        // time and hiding the sprite.
        Constants.isTutorialKillShot = true;
        s.setDamage(50f);
        Assert.True(s.sharkAlive());
        Constants.isTutorialKillShot = false;
        s.setDamage(50f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(s.targetSprite.activeSelf);
        // A frame later the sprite's scale is back to one.
        Engine.Step();
        Assert.Equal(Vector3.one, s.targetSprite.transform.localScale);
    }

    [Fact]
    public void GreenAndOrangeSharksScoreKills()
    {
        Level.Build();
        GreenSharkScript g = ObjectPool.Spawn(Level.shark<GreenSharkScript>("G"), Vector3.forward * 30f, Quaternion.identity);
        OrangeSharkScript o = ObjectPool.Spawn(Level.shark<OrangeSharkScript>("O"), Vector3.forward * 30f, Quaternion.identity);
        g.OnGreenSharkSpawn(10f, false);
        o.OnOrangeSharkSpawn(10f, false);
        g.setDamage(10f);
        o.setDamage(10f);
        // Two kills at 17 to 20 each give 34 to 40, and both kinds count under killcount_shark1.
        Assert.InRange(Constants.killBonus, 34, 40);
        Assert.Equal(2, Constants.killcount_shark1);
    }

    [Fact]
    public void BossOpensMouthCountsKillsDeathCompletesLevel()
    {
        Level l = Level.Build(5);
        Social.localUser.Authenticate(ok => { });
        Engine.Step();
        l.spawnManager.StopCoroutine("spawnRoutine");
        // With one boss kill saved, this kill makes two and unlocks only BOSS_KILLS_2.
        PlayerPrefs.SetInt("BossKills", 1);
        l.spawnManager.spawnBoss();
        BossSharkScript b = GameObject.FindWithTag("enemy").GetComponent<BossSharkScript>();
        // The jaw opens to -50° about z in the first second and closes in the next.
        Engine.Run(1f);
        Assert.InRange(Quaternion.Angle(b.LowerJaw.localRotation, Quaternion.Euler(0f, 0f, -50f)), 0f, 2f);
        Engine.Run(1f);
        Assert.InRange(Quaternion.Angle(b.LowerJaw.localRotation, Quaternion.identity), 0f, 2f);
        // 129 damage leaves the boss alive and one more kills it, so 130 is its health.
        b.setDamage(129f);
        Assert.True(b.sharkAlive());
        b.setDamage(1f);
        Assert.False(b.sharkAlive());
        string[] ids = null;
        Social.LoadAchievements(x => ids = System.Array.ConvertAll(x, a => a.id));
        Assert.Equal(new[] { "ACHIEVEMENT_ID_BOSS_KILLS_2" }, ids);
        // The level completes between 1.9 and 2.1 s after death, clearing isBossShark and
        // deactivating the boss.
        Engine.Run(1.9f);
        Assert.False(l.completed);
        Engine.Run(0.2f);
        Assert.True(l.completed);
        Assert.False(Constants.isBossShark);
        Assert.False(b.gameObject.activeSelf);
    }
}
