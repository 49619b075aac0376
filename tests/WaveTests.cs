/*
 * Tests enemy spawning and the rules behind it. Normal, boss and tutorial levels are built and
 * stepped, and the tests check when enemies appear, at which spawn points, and whether the level
 * completes. Other tests call the spawn manager and AsLevelManager directly to check per-kind
 * health, enemy totals, boss levels and the finite pool of enemy ids. The last test covers the
 * Methods helpers: random range, subsets, and a coroutine wait that holds while the game is
 * paused.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : Scene
{
    static GameObject[] live() => GameObject.FindGameObjectsWithTag("enemy");
    /// <summary>
    /// Spawn point i is the i-th child of SpawnPointParent, in transform child order.
    /// </summary>
    static Vector3 pt(Level l, int i) => l.spawnManager.SpawnPointParent.transform.Cast<Transform>().ElementAt(i).position;

    [Fact]
    public void NormalLevelSpawnsItsTotalAtPointsInTurnAndCompletes()
    {
        Level l = Level.Build(1);
        // Nothing may spawn in the first 4.9 s. The loop then steps up to 300 frames until the
        // first enemy appears, and that enemy must be at spawn point 0.
        Engine.Run(4.9f);
        Assert.Empty(live());
        for (int i = 0; i < 300 && live().Length == 0; i++) Engine.Step();
        Assert.True(Vector3.Distance(pt(l, 0), live()[0].transform.position) < 1f);
        Assert.True(l.Play(300f));
        // A total of 6 matches the 4 + 2 * n rule in LevelManagerRules for level 1.
        Assert.Equal(6, Constants.totalSpawn);
        Assert.Equal(0, LMC.g_enemyUnitsRemaining);
    }

    [Fact]
    public void BossLevelSpawnsBossAfterWaveWhoseDeathCompletesIt()
    {
        Level l = Level.Build(5);
        BossSharkScript b = null;
        // Each pass takes a snapshot before stepping and kills only those older enemies, so every
        // wave is cleared and the boss can appear. The loop is capped at 3000 steps.
        for (int i = 0; i < 3000 && b == null; i++)
        {
            GameObject[] old = live();
            Engine.Step();
            foreach (GameObject e in old) e.GetComponent<EnemyScript>().setDamage(999f);
            b = (BossSharkScript)UnityEngine.Object.FindObjectOfType(typeof(BossSharkScript));
        }
        Assert.Equal(15, Constants.totalSpawn);
        Assert.True(Vector3.Distance(b.transform.position, l.spawnManager.bossSpawnPoint.position) < 1f);
        Assert.False(l.completed);
        b.setDamage(999f);
        Engine.Run(2.1f);
        Assert.True(l.completed);
    }

    [Fact]
    public void TutorialLevelSetsFourUnitsNoLoopAndSpawnsTutorialEnemiesInTurn()
    {
        // Passing false builds the tutorial level. It fixes four enemy units, and nothing spawns
        // on its own in 8 s until onTutorialSpawning is called.
        Level l = Level.Build(1, false);
        Engine.Step();
        Assert.Equal(4, Constants.totalEnemies);
        Assert.Equal(4, LMC.g_enemyUnitsRemaining);
        Engine.Run(8f);
        Assert.Empty(live());
        l.spawnManager.onTutorialSpawning();
        Engine.Run(0.5f);
        // The tutorial enemies come one per second, at spawn points 0, 1, 9 and 7 in that order.
        // Each new one must be a StickmanKnife within 3 units of its point.
        foreach (int p in new[] { 0, 1, 9, 7 })
        {
            int n = live().Length;
            Engine.Run(1f);
            Assert.Equal(n + 1, live().Length);
            Assert.Contains(live(), e => e.GetComponent<StickmanKnife>() != null && Vector3.Distance(pt(l, p), e.transform.position) < 3f);
        }
    }

    [Fact]
    public void SpawnEnemyGivesEachKindItsOwnHealth()
    {
        Level l = Level.Build(3);
        AsLevelManager m = l.spawnManager.getLevelManager();
        // k[i] is the component type that spawnEnemy(i) must create.
        Type[] k = { typeof(StickmanKnife), typeof(StickmanAxe), typeof(Stickman), typeof(StickmanCapKnife), typeof(StickmanCapAxe), typeof(StickmanCap), typeof(StickmanBossBat), typeof(StickmanBossAxe) };
        for (int i = 0; i < 8; i++)
        {
            l.spawnManager.spawnEnemy(i);
            EnemyScript e = (EnemyScript)Assert.Single(UnityEngine.Object.FindObjectsOfType(k[i]));
            Assert.Equal(m.getEnemyHealth(i), e.health);
        }
        // Id 8 is past the eight kinds, so it must add nothing; the count stays at the eight from
        // the loop.
        l.spawnManager.spawnEnemy(8);
        Assert.Equal(8, live().Length);
    }

    [Fact]
    public void LevelManagerRules()
    {
        // h carries the previous level's health for kind 0, so that health must rise with each
        // level tested.
        float h = 0;
        foreach (int n in new[] { 1, 4, 5, 10 })
        {
            PlayerPrefs.SetInt(PreferenceManager.LEVEL_NUMBER, n);
            AsLevelManager m = new AsLevelManager();
            // For example, level 10 gives 4 + 2 * 10 = 24 enemies, and levels 5 and 10 are boss
            // levels.
            Assert.Equal(4 + 2 * n, m.getTotalEnemies());
            Assert.Equal(n % 5 == 0, m.IsBossLevel());
            Assert.Equal(8, Enumerable.Range(0, 8).Select(m.getEnemyHealth).Distinct().Count());
            Assert.True(m.getEnemyHealth(0) < m.getEnemyHealth(7) && m.getEnemyHealth(0) > h);
            h = m.getEnemyHealth(0);
            // Exactly getTotalEnemies ids are drawn, each between 0 and min(n, 7); level 1 may
            // only yield 0 or 1. One more draw must return -1, which shows the pool is used up.
            int[] ids = Enumerable.Range(0, m.getTotalEnemies()).Select(_ => m.generateEnemyId()).ToArray();
            Assert.All(ids, id => Assert.InRange(id, 0, Math.Min(n, 7)));
            Assert.Equal(-1, m.generateEnemyId());
            // By level 10, at least one id above 1 must appear among the 24 draws.
            if (n == 10) Assert.Contains(ids, id => id > 1);
        }
    }

    [Fact]
    public void MethodsRandomSubsetsAndSyncHeldWhilePaused()
    {
        // With 400 draws, both 17 and 20 must appear, which shows the upper bound is inclusive.
        int[] r = Enumerable.Range(0, 400).Select(_ => Methods.getRandomNumber(17, 20)).ToArray();
        Assert.Equal(17, r.Min());
        Assert.Equal(20, r.Max());
        // Four characters give 2^4 = 16 distinct subsets, including the empty string and the full
        // string.
        var s = Methods.generateSubset("0123");
        Assert.Equal(16, s.Distinct().Count());
        Assert.Contains("", s);
        Assert.Contains("0123", s);
        MonoBehaviour b = new GameObject().AddComponent<PlayerControlScript>();
        int done = 0;
        // done only increments once the _sync wait has finished.
        IEnumerator f() { yield return Methods._sync(b); done++; }
        Methods.pauseGame();
        b.StartCoroutine(f());
        for (int i = 0; i < 5; i++) Engine.Step();
        Assert.Equal(0, done);
        // After unpausing, two steps are allowed before the coroutine must have resumed.
        Time.timeScale = 1f;
        Engine.Step();
        Engine.Step();
        Assert.Equal(1, done);
    }
}
