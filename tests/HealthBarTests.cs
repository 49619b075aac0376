/*
 * Checks the health bar that HealthScript draws over an enemy, and the air strike of plane, bombs
 * and explosions. Engine.guiDraws holds the last frame's draw calls: the first is the back bar and
 * the second the fill, whose width follows health. The air-strike test spawns its plane from
 * ObjectPool and measures its timing in Engine.Run seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HealthBarTests : Scene
{
    // A point 10 ahead of the camera is the screen's centre (400, 240).
    [Fact]
    public void BarDrawnAtScreenPointWhileVisibleNotGameOver()
    {
        Level.make("Camera", "MainCamera").AddComponent<Camera>().gameObject.SetActive(true);
        GameObject g = Level.make("Enemy");
        g.transform.position = Vector3.forward * 10;
        HealthScript h = Level.healthBar(g);
        h.enabled = true;
        h.setHealth(0.5f);
        g.SetActive(true);
        Engine.Step();
        Rect r = Engine.guiDraws[0].position, q = Engine.guiDraws[1].position;
        // At health 0.5 the back bar is 28 by 8 at the screen point (400, 239.99) and the fill 14
        // by 4 two pixels lower, its width 28 × 0.5.
        Assert.Equal("400 239.99 28 8 400 241.99 14 4", string.Join(" ", new[] { r.x, r.y, r.width, r.height, q.x, q.y, q.width, q.height }.Select(v => System.Math.Round(v, 2))));
        // A negative health gives a fill of width 0, with the back bar unmoved.
        h.setHealth(-1f);
        Engine.Step();
        Assert.Equal(0f, Engine.guiDraws[1].position.width);
        Assert.Equal(239.99f, Engine.guiDraws[0].position.y, 3);
        // Behind the camera nothing is drawn, nor when the game is over.
        g.transform.position = new Vector3(0f, 0f, -10f);
        Engine.Step();
        Assert.Empty(Engine.guiDraws);
        g.transform.position = Vector3.forward * 10;
        Constants.isGameOver = true;
        Engine.Step();
        Assert.Empty(Engine.guiDraws);
    }

    [Fact]
    public void PlaneDropsBombsExploding3sLaterRecycles5sLater()
    {
        AirStrikeScript air = new GameObject("AirStrike").AddComponent<AirStrikeScript>();
        air.mTotalBombs = 3;
        AirStrikeBomb bomb = Level.make("Bomb").AddComponent<AirStrikeBomb>();
        bomb.explosionPrefab = Level.explosion("A_Explosion");
        GameObject p = Level.make("Plane");
        p.AddComponent<BoxCollider>().isTrigger = true;
        DropBomb d = p.AddComponent<DropBomb>();
        d.AirParent = air;
        d.bombPrefab = bomb;
        DropBomb plane = ObjectPool.Spawn(d, new Vector3(0f, 50f, 0f), Quaternion.identity);
        // No bombs until the plane's trigger meets a collider.
        Engine.Step();
        Assert.Empty(Object.FindObjectsOfType(typeof(AirStrikeBomb)));
        new GameObject("Target").AddComponent<BoxCollider>().transform.position = plane.transform.position;
        Engine.Step();
        AirStrikeBomb[] b = Object.FindObjectsOfType(typeof(AirStrikeBomb)).Cast<AirStrikeBomb>().ToArray();
        Assert.Equal(3, b.Length);
        // Each of the three bombs is within 71° of identity rotation.
        Assert.All(b, x => Assert.InRange(Quaternion.Angle(x.transform.rotation, Quaternion.identity), 0f, 71f));
        // A second collider under the plane adds no bombs, so the plane drops once.
        new GameObject("Second").AddComponent<BoxCollider>().transform.position = plane.transform.position;
        Engine.Step();
        Assert.Equal(3, Object.FindObjectsOfType(typeof(AirStrikeBomb)).Length);
        // The bombs explode between 2.9 and 3.1 s after the drop, each into an A_Explosion.
        Engine.Run(2.9f);
        Assert.Empty(Object.FindObjectsOfType(typeof(Explosion)));
        Engine.Run(0.2f);
        Assert.Empty(Object.FindObjectsOfType(typeof(AirStrikeBomb)));
        Assert.Equal(new[] { "A_Explosion", "A_Explosion", "A_Explosion" }, Object.FindObjectsOfType(typeof(Explosion)).Select(x => x.name));
        // Counting from the drop, the plane is still active at 4.9 s and deactivated by 5.1 s.
        Engine.Run(1.8f);
        Assert.True(plane.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(plane.gameObject.activeSelf);
    }
}
