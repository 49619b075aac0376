/*
 * Tests WeaponScript's firing for each weapon type. The Gun helper builds a pool handler holding
 * bullet and rocket prefabs, then a gun at a given position with a 10-unit start-fire distance,
 * lethal damage and a 0.1 s fire rate. Each test changes those settings, moves the gun or player,
 * and checks the animator state, the projectiles that appear and whether the player dies.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : Scene
{
    static WeaponScript Gun(Constants.WeaponType type, Vector3 at)
    {
        PoolHandler h = Level.make("PoolHandler").AddComponent<PoolHandler>();
        h.enemyMgBulletPrefab = Level.make("MgBullet").AddComponent<EnemyBigMgBulletScript>();
        h.enemyRocketPrefab = Level.make("Rocket").AddComponent<EnemyRocketScript>();
        h.gameObject.SetActive(true);
        GameObject g = Level.make("Gun");
        g.transform.position = at;
        g.AddComponent<Animator>();
        WeaponScript w = g.AddComponent<WeaponScript>();
        w.animScript = g.AddComponent<SoldierAnimScript>();
        w.Weapon = type;
        w.fireTransform = g.transform;
        w.startFireDistance = 10f;
        w.damage = STATCONSTANTS.MAX_HEALTH;
        w.fireRate = 0.1f;
        g.SetActive(true);
        return w;
    }

    // 3 shots 0.25 s apart, 1 s cool-down: the 4th (lethal) comes at 2 s.
    [Fact]
    public void MachineGunWaitsForPlayerFiresRoundsWithCoolDown()
    {
        Level l = Level.Build();
        // At 20 units the gun is beyond its 10-unit start-fire distance, so the player must
        // survive the first 2 s.
        WeaponScript w = Gun(Constants.WeaponType.MachineGun, Vector3.forward * 20);
        w.damage = STATCONSTANTS.MAX_HEALTH / 4;
        w.shotsPerRound = 3;
        w.fireRate = 0.25f;
        w.coolDownTime = 1f;
        Animator a = w.GetComponent<Animator>();
        // Toggling start and stop twice must still end in animator State 2.
        w.stopFiring();
        w.startFiring();
        w.stopFiring();
        w.startFiring();
        Assert.Equal(2, a.GetInteger("State"));
        Engine.Run(2f);
        Assert.False(l.playerScript.isPlayerDead());
        // Moving the gun to 5 units brings the player into range.
        w.transform.position = Vector3.forward * 5;
        Engine.Step();
        Engine.Run(1f);
        Assert.Equal(4, a.GetInteger("State"));
        // Each hit does a quarter of max health, so the player survives three hits. The lethal
        // fourth must land between 0.95 s and 1.2 s after this point.
        Engine.Run(0.95f);
        Assert.False(l.playerScript.isPlayerDead());
        Engine.Run(0.25f);
        Assert.True(l.playerScript.isPlayerDead());
    }

    [Fact]
    public void StraightShotsMissMovedPlayerFollowingHit()
    {
        foreach (Constants.WeaponType t in new[] { Constants.WeaponType.StraightBigMachineGun, Constants.WeaponType.StraightRocket,
            Constants.WeaponType.FollowBigMachineGun, Constants.WeaponType.FollowRocket })
        {
            // Reset gives each weapon type a fresh scene, so projectiles left from the previous
            // type can't be counted.
            Engine.Reset();
            Level l = Level.Build();
            WeaponScript w = Gun(t, Vector3.forward * 8);
            w.startFiring();
            // Firing for 0.12 s at a 0.1 s rate must leave exactly one projectile.
            Engine.Run(0.12f);
            w.stopFiring();
            Assert.Single(Object.FindObjectsOfType(typeof(EnemyProjectileScript)));
            // The player moves 10 units aside after the shot. Straight types must miss and Follow
            // types must hit, and in both cases the projectile must be gone within 4 s.
            l.player.transform.position = new Vector3(10f, 0f, 0f);
            Engine.Run(4f);
            Assert.Equal(t.ToString().StartsWith("Follow"), l.playerScript.isPlayerDead());
            Assert.Empty(Object.FindObjectsOfType(typeof(EnemyProjectileScript)));
        }
    }

    [Fact]
    public void TurretFiresInsteadOfPooledRocketMuzzlesAlternate()
    {
        Level l = Level.Build();
        WeaponScript w = Gun(Constants.WeaponType.FollowRocket, Vector3.forward * 5);
        w.RocketScript = new GameObject("Turret").AddComponent<RWSP_RocketTurret>();
        w.RocketScript.transform.position = new Vector3(5f, 0f, 5f);
        w.startFiring();
        Engine.Run(0.12f);
        w.stopFiring();
        // The turret at (5, 0, 5) must turn along (-1, 0, -1), toward the origin.
        Assert.Equal(new Vector3(-1f, 0f, -1f).normalized, w.RocketScript.transform.forward);
        // The rocket must start near the turret (x above 4), not at the gun, which sits at x = 0.
        Assert.True(((Component)Assert.Single(Object.FindObjectsOfType(typeof(EnemyRocketScript)))).transform.position.x > 4f);
        Engine.Run(1f);
        Assert.True(l.playerScript.isPlayerDead());
        Transform t2 = new GameObject("Muzzle2").transform;
        w.fireTransform2 = t2;
        // With a second muzzle set, getFireTransform alternates between the two, starting with the
        // primary.
        Assert.Equal(new[] { w.transform, t2, w.transform }, new[] { w.getFireTransform(), w.getFireTransform(), w.getFireTransform() });
    }
}
