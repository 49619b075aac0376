/*
 * Runs the whole tutorial in one test: every GameObject field of the tutorial component is wired
 * by reflection to a new HUD child, then simulated time is advanced and button messages are sent
 * step by step. At each stage the expected dialog must be active with the game paused (time scale
 * 0), and each kill or button press must open the next stage. The final continue hides the
 * tutorial, and the level reports completion only about a second later.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Scene
{
    /// <summary>
    /// Looks up the EnemyScript on every object tagged "enemy"; the test counts these to follow
    /// spawns and kills.
    /// </summary>
    static EnemyScript[] live() => GameObject.FindGameObjectsWithTag("enemy").Select(e => e.GetComponent<EnemyScript>()).ToArray();

    [Fact]
    public void TutorialRunsFromWelcomeThroughFourKillsToLevelComplete()
    {
        Level l = Level.Build(1, false);
        GameObject g = Level.make("Tutorial");
        TutorialScript t = g.AddComponent<TutorialScript>();
        t.hud = l.hudScript;
        t.player = l.playerScript;
        // Names that start with "btn" in any case, so BtnFire too, get a BoxCollider, which lets
        // the test read collider.enabled to see whether the tutorial has unlocked that button.
        foreach (var f in typeof(TutorialScript).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            GameObject o = Level.make(f.Name, "Untagged", l.hud.transform);
            if (f.Name.StartsWith("btn", StringComparison.OrdinalIgnoreCase)) o.AddComponent<BoxCollider>();
            f.SetValue(t, o);
        }
        // The tutorial object is activated only after every field has been assigned.
        g.SetActive(true);
        // A dialog counts as shown only when it is active and Time.timeScale is 0, meaning the
        // tutorial has paused play.
        Action<GameObject> shown = d => { Assert.True(d.activeSelf); Assert.Equal(0f, Time.timeScale); };
        Engine.Run(1.1f);
        shown(t.welcomeDialog);
        Assert.False(t.BtnFire.collider.enabled);
        g.SendMessage("OnWelcomeContinuePressed");
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(3.1f);
        EnemyScript e = Assert.Single(live());
        Engine.Run(2f);
        shown(t.moveDialog);
        g.SendMessage("OnTouchContinuePressed");
        Assert.True(t.BtnFire.collider.enabled);
        l.cameraObject.SendMessage("onFireButton");
        Assert.False(t.MovementArrow.activeSelf);
        e.setDamage(999f);
        e = Assert.Single(live());
        Engine.Run(2.1f);
        shown(t.zoomPanel);
        Assert.True(t.btnZoom.collider.enabled);
        l.cameraObject.SendMessage("onZoomButton");
        Assert.False(t.zoomPanel.activeSelf);
        // This kill comes from an explosion spawned at the enemy rather than from setDamage.
        l.mouseLook.bulletPrefab.explosionPrefab.Spawn(e.transform.position, Quaternion.identity);
        Engine.Step();
        Assert.Empty(live());
        Engine.Run(1.1f);
        shown(t.zoomOutPanel);
        l.cameraObject.SendMessage("onZoomUpButton");
        Engine.Run(4.1f);
        shown(t.instructionDialogue);
        Assert.True(t.btnInVul.collider.enabled);
        l.hud.SendMessage("onShieldButton");
        Engine.Run(3.1f);
        Assert.Equal(2, live().Length);
        Engine.Run(3f);
        shown(t.missileDialog);
        l.hud.SendMessage("onMissileButton");
        Assert.False(t.missileDialog.activeSelf);
        foreach (EnemyScript x in live()) x.setDamage(999f);
        Engine.Run(2.1f);
        shown(t.tutorialCompleteDialog);
        Assert.True(PreferenceManager.getGameTutorialShowin());
        g.SendMessage("onTutorialContinuePressed");
        Assert.False(g.activeSelf);
        // Completion is not immediate on continue; it must arrive within the next 1.1 s.
        Assert.False(l.completed);
        Engine.Run(1.1f);
        Assert.True(l.completed);
    }
}
