/*
 * Drives the aiming and firing components with the engine's simulated mouse and axes: the turret
 * turning to the mouse's point on the ground, the smoothed mouse look with its clamps and
 * half-second firing, MouseLook's zoom and fire messages with its slowing guns, and the HUD
 * buttons. Each test builds objects through Level helpers and advances time with Engine.Step or
 * Engine.Run, so every assertion reads state after a known number of frames or seconds.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ControlTests : Scene
{
    /// <summary>
    /// Builds a bullet template with a trigger collider so contacts are reported, and with an
    /// explosion named P_Explosion that the turret test later finds by that name.
    /// </summary>
    static Bullet bullet()
    {
        GameObject b = Level.make("Bullet");
        b.AddComponent<BoxCollider>().isTrigger = true;
        Bullet p = b.AddComponent<Bullet>();
        p.explosionPrefab = Level.explosion("P_Explosion");
        return p;
    }

    /// <summary>
    /// Counts the Bullet components found in the scene, which is how the tests tell how many shots
    /// are live.
    /// </summary>
    static int shots() => Object.FindObjectsOfType(typeof(Bullet)).Length;

    [Fact]
    public void TurretTurnsToMousePointAndItsBulletExplodesWhereItHits()
    {
        // Camera 10 above the origin and pitched 90° looks straight down, so each screen point
        // maps onto a point of the ground plane.
        GameObject c = Level.make("Cam", "MainCamera");
        c.AddComponent<Camera>();
        c.transform.position = new Vector3(0, 10, 0);
        c.transform.rotation = Quaternion.Euler(90, 0, 0);
        c.SetActive(true);
        GameObject t = Level.make("Turret");
        Turret u = t.AddComponent<Turret>();
        u.bulletPrefab = bullet();
        u.gun = Level.make("Gun", "Untagged", t.transform).transform;
        u.gun.localPosition = Vector3.forward;
        t.SetActive(true);
        new GameObject("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(12, 0, 0);
        // The screen centre is (400, 240), so x 700 lies to the right and maps to a point along
        // +x, which the turret must face at yaw 90°.
        Engine.mousePosition = new Vector3(700, 240, 0);
        Engine.Run(1f);
        Assert.Equal(90f, t.transform.eulerAngles.y, 1);
        // One press and one frame make one bullet at the gun, one unit forward of the turret; with
        // the turret facing +x that is Vector3.right.
        Engine.PressMouse(0);
        Engine.Step();
        Bullet b = (Bullet)Object.FindObjectOfType(typeof(Bullet));
        Assert.True(Vector3.Distance(Vector3.right, b.transform.position) < 1e-3f);
        // Within half a second the bullet reaches the wall at x 12, an explosion appears between x
        // 11 and 12.5, and the bullet is deactivated.
        Engine.Run(0.5f);
        Explosion e = (Explosion)Object.FindObjectOfType(typeof(Explosion));
        Assert.Equal("P_Explosion", e.name);
        Assert.InRange(e.transform.position.x, 11f, 12.5f);
        Assert.False(b.gameObject.activeSelf);
        // A level camera's ray never meets the plane: no turn, no shot.
        c.transform.rotation = Quaternion.identity;
        Engine.mousePosition = new Vector3(100, 240, 0);
        Engine.PressMouse(0);
        Engine.Step();
        Assert.Equal(90f, t.transform.eulerAngles.y, 1);
        // The first bullet is already inactive and so not counted, so zero means this press made
        // no bullet.
        Assert.Equal(0, shots());
    }

    [Fact]
    public void SmoothLookTurnsSmoothlyAndFiresEveryHalfSecondSkippingTheFiringFrame()
    {
        GameObject g = Level.make("Look");
        g.AddComponent<SimpleSmoothMouseLook>().bulletPrefab = bullet();
        g.SetActive(true);
        Engine.PressMouse(0);
        Engine.SetAxis("Mouse X", 1);
        Engine.Step();
        // On the frame that fires, the yaw stays at 0 while one bullet is made.
        Assert.Equal(0f, g.transform.eulerAngles.y, 3);
        Assert.Equal(1, shots());
        Engine.Step();
        // 2° then 2·2/3° more: the smoothed delta goes on after the input stops.
        Assert.Equal(10f / 3, g.transform.eulerAngles.y, 2);
        // After one more second two bullets are counted in all.
        Engine.Run(1f);
        Assert.Equal(2, shots());
    }

    [Fact]
    public void SmoothLookClampsOnlyBelow360()
    {
        SimpleSmoothMouseLook l = Level.make("Look").AddComponent<SimpleSmoothMouseLook>();
        Transform t = l.transform;
        l.gameObject.SetActive(true);
        Engine.SetAxis("Mouse X", 100);
        Engine.Run(2f);
        // Mouse X at 100 for two seconds wraps the yaw round to 240°, so the default limits of 360
        // do no clamping.
        Assert.Equal(240f, t.eulerAngles.y, 1);
        // A limit of 180 clamps the yaw to half of it on the next frame, 90°.
        l.clampInDegrees = new Vector2(180, 180);
        Engine.Step();
        Assert.Equal(90f, t.eulerAngles.y, 1);
        // Mouse Y at 100 for two seconds pitches the look until its forward points straight up.
        Engine.SetAxis("Mouse Y", 100);
        Engine.Run(2f);
        Assert.True(Vector3.Distance(Vector3.up, t.forward) < 1e-3f);
    }

    [Fact]
    public void MouseLookZoomsAndFiresUntilGunsStop()
    {
        Level v = Level.Build();
        int z = 0, f = 0;
        MouseLook.OnZoomPressed += () => z++;
        MouseLook.OnZoomUPPressed += () => z += 10;
        MouseLook.OnFirePressed += () => f++;
        GameObject c = v.cameraObject;
        Camera cam = c.GetComponent<Camera>();
        // Zoom halves the field of view from 60 to 30 and zoom up restores 60; the handlers add 1
        // and 10, so 11 shows each event raised once.
        c.SendMessage("onZoomButton");
        Assert.Equal(30f, cam.fieldOfView);
        c.SendMessage("onZoomUpButton");
        Assert.Equal(60f, cam.fieldOfView);
        Assert.Equal(11, z);
        // Two presses raise OnFirePressed twice yet leave one bullet counted.
        c.SendMessage("onFireButton");
        c.SendMessage("onFireButton");
        Assert.Equal(2, f);
        Assert.Equal(1, shots());
        // With the guns firing, one second at a 0.2 s interval adds five shots, six in all.
        Engine.Run(1f);
        Assert.Equal(6, shots());
        // After SlowThenStopGuns half a second adds only one shot, so the interval has grown; by
        // three seconds no bullets remain, fireInterval is back at 0.2 and a new press fires at
        // once.
        v.mouseLook.SlowThenStopGuns();
        Engine.Run(0.5f);
        Assert.Equal(7, shots());
        Engine.Run(2.5f);
        Assert.Equal(0, shots());
        Assert.Equal(0.2f, v.mouseLook.fireInterval);
        c.SendMessage("onFireButton");
        Assert.Equal(1, shots());
    }

    [Fact]
    public void HudButtonsPauseResumeAnnounceShowBarsAndRaiseEvents()
    {
        Level v = Level.Build();
        GameObject h = v.hud;
        HudScript s = v.hudScript;
        // Pausing sets timeScale to 0, back keeps the pause panel shown, and resume restores 1 and
        // hides it.
        h.SendMessage("OnPausePressed");
        Assert.Equal(0f, Time.timeScale);
        h.SendMessage("onBackPause");
        Assert.True(s.pausePanel.activeSelf);
        h.SendMessage("OnResumePressed");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(s.pausePanel.activeSelf);
        // Closing the store during play returns the scene to GAMEPLAY and sets time running again.
        Constants.Current_Scene = Constants.Android_Scene.STORE;
        Time.timeScale = 0;
        h.SendMessage("onStoreClosed");
        Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
        Assert.Equal(1f, Time.timeScale);
        // The label shows NEW_UNIT_NAME; the panel stays up through a second of pause after 2.9 s
        // and hides within 0.2 s of resume, so its timer only counts unpaused time.
        Constants.NEW_UNIT_NAME = "Axe";
        h.SendMessage("onNewUnitSpawn");
        Assert.Equal("Axe", s.newUnitLabel.text);
        Engine.Run(2.9f);
        s.OnPausePressed();
        Engine.Run(1f);
        Assert.True(s.newUnitPanel.activeSelf);
        s.OnResumePressed();
        Engine.Run(0.2f);
        Assert.False(s.newUnitPanel.activeSelf);
        // enemyhealthBarsVisible sets the enabled flag of a HealthScript bar that already exists.
        HealthScript bar = Level.healthBar(new GameObject("E"));
        s.enemyhealthBarsVisible(true);
        Assert.True(bar.enabled);
        s.enemyhealthBarsVisible(false);
        Assert.False(bar.enabled);
        int k = 0;
        // Shield adds 1 and missile adds 10, so 11 proves each button raised its own event once.
        HudScript.OnShieldPressed += () => k++;
        HudScript.OnMissilePressed += () => k += 10;
        h.SendMessage("onShieldButton");
        h.SendMessage("onMissileButton");
        Assert.Equal(11, k);
    }
}
