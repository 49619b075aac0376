/*
 * Collects small checks of separate components: the checkpoint showing the gun chosen in the
 * SelectedGun pref, crocodile clips and wrap modes, the F22 placed on its waypoints, a child
 * holding its rotation, a navigation agent following its target, the dummy enemy's logging, Tapjoy
 * connecting by platform, GAManager's find-or-create instance and Timer's real-time measure.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PartsTests : Scene
{
    [Fact]
    public void CheckPointShowsOnlyTheSelectedGun()
    {
        GameObject[] g = new GameObject[5];
        for (int i = 0; i < 5; i++) g[i] = new GameObject("Gun" + i);
        GameObject c = Level.make("CheckPoint");
        CheckPointGuns p = c.AddComponent<CheckPointGuns>();
        p.Gun1 = g[0]; p.Gun2 = g[1]; p.Gun3 = g[2]; p.Gun4 = g[3]; p.Gun5 = g[4];
        // At n 1 SelectedGun is unset and only the first gun shows; at 9 all five stay shown.
        // Re-enabling the checkpoint applies the choice again each pass.
        foreach (int n in new[] { 1, 2, 3, 4, 5, 9 })
        {
            if (n > 1) PlayerPrefs.SetInt("SelectedGun", n);
            foreach (GameObject x in g) x.SetActive(true);
            c.SetActive(false);
            c.SetActive(true);
            Assert.Equal(g.Select((x, i) => i + 1 == n || n == 9), g.Select(x => x.activeSelf));
            // HideCheckPointGun hides the shown gun, so gun 5 is off after it even for n 5; only n
            // 9 leaves it on.
            if (n == 5) p.HideCheckPointGun();
            Assert.Equal(n == 9, g[4].activeSelf);
        }
    }

    [Fact]
    public void CrocodilePlaysEachStateClipLoopingOrOnce()
    {
        GameObject g = Level.make("Crocodile");
        Animation a = g.AddComponent<Animation>();
        string[] n = { "Bite_Attack", "Die", "Idle", "Swim", "Walk" };
        foreach (string s in n) a.AddClip(new AnimationClip { name = s }, s);
        a.clip = a.GetClip("Idle");
        CrocodileAnimator c = g.AddComponent<CrocodileAnimator>();
        g.SetActive(true);
        for (int i = 0; i < 5; i++)
        {
            // Enum values 0 to 4 map to the clip names in this order; even ones are played looping
            // and odd ones once.
            c.PlayAnimation((CrocodileAnimator.AnimationState)i, i % 2 == 0);
            Assert.True(a.IsPlaying(n[i]));
            Assert.Equal(i % 2 == 0 ? WrapMode.Loop : WrapMode.Once, a.GetClip(n[i]).wrapMode);
        }
        c.StopAnimation();
        Assert.False(a.isPlaying);
    }

    [Fact]
    public void F22StartsAtTheEndOfItsPath()
    {
        F22Script f = Level.make("F22").AddComponent<F22Script>();
        f.WayPoints = new Transform[3];
        // Waypoints lie at (0,0,0), (5,0,1) and (10,0,4); one frame later the plane sits on the
        // last one.
        for (int i = 0; i < 3; i++) (f.WayPoints[i] = new GameObject().transform).position = new Vector3(i * 5, 0, i * i);
        f.gameObject.SetActive(true);
        Engine.Step();
        Assert.Equal(new Vector3(10, 0, 4), f.transform.position);
    }

    [Fact]
    public void FixedRotationHoldsAgentFollowsAndDummyLogsTouches()
    {
        // The child starts at yaw 30; turning the parent by 90 would carry it along, but
        // FixedRotation keeps it at 30.
        GameObject p = new GameObject("P"), c = Level.make("C", "Untagged", p.transform);
        c.transform.rotation = Quaternion.Euler(0, 30, 0);
        c.AddComponent<FixedRotation>();
        c.SetActive(true);
        p.transform.rotation = Quaternion.Euler(0, 90, 0);
        GameObject a = Level.make("Agent"), t = new GameObject("T");
        a.AddComponent<NavMeshAgent>();
        a.AddComponent<NavMeshTest>().targetPos = t.transform;
        // After one second the agent is 3.5 units toward the target at x 10, so it moves 3.5 units
        // a second; moved to z 10, the target then draws it 3.5 units along z.
        t.transform.position = new Vector3(10, 0, 0);
        a.SetActive(true);
        Engine.Run(1f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 30, 0), c.transform.rotation) < 0.01f);
        Assert.True(Vector3.Distance(new Vector3(3.5f, 0, 0), a.transform.position) < 0.01f);
        t.transform.position = new Vector3(3.5f, 0, 10);
        Engine.Run(1f);
        Assert.True(Vector3.Distance(new Vector3(3.5f, 0, 3.5f), a.transform.position) < 0.01f);

        GameObject d = Level.make("Dummy", "Untagged");
        d.AddComponent<BoxCollider>();
        d.AddComponent<DummyEnemy>();
        d.SetActive(true);
        // One frame after an explosion and a trigger rock appear, the dummy logs both names and
        // exactly one Damage line of LASER_DAMAGE.
        Level.explosion("P_Explosion").gameObject.SetActive(true);
        GameObject r = Level.make("Rock");
        r.AddComponent<BoxCollider>().isTrigger = true;
        r.SetActive(true);
        string[] l = log(() => Engine.Step()).Split('\n');
        Assert.Contains("P_Explosion", l);
        Assert.Contains("Rock", l);
        Assert.Single(l, x => x.StartsWith("Damage=" + Constants.LASER_DAMAGE));
    }

    [Fact]
    public void TapjoyConnectsOnlyOnAndroidAndLogsTheFailure()
    {
        // On the default platform nothing about Tapjoy is logged; on Android the connect fails and
        // the failure is logged once.
        GameObject d = Level.make("Tapjoy");
        d.AddComponent<CustomTapJoyScript>();
        d.SetActive(true);
        Assert.DoesNotContain("Tapjoy", log(() => Engine.Step()));
        d.SetActive(false);
        Application.platform = RuntimePlatform.Android;
        GameObject g = Level.make("Tapjoy");
        g.AddComponent<CustomTapJoyScript>();
        g.SetActive(true);
        Assert.Single(log(() => Engine.Step()).Split('\n'), x => x == "C#: HandleTapjoyConnectFailed");
    }

    [Fact]
    public void SingletonFindsOrMakesTheOneAndDropsCopies()
    {
        // The first active GAManager becomes Instance; a second one is destroyed with its object,
        // which then compares equal to null.
        GameObject g = Level.make("GA");
        GAManager a = g.AddComponent<GAManager>();
        g.SetActive(true);
        Assert.Same(a, GAManager.Instance);
        GameObject c = Level.make("GA2");
        c.AddComponent<GAManager>();
        c.SetActive(true);
        Assert.True(c == null);
        // With none left, Instance makes a new hidden one with HideAndDontSave and goes on
        // returning it as the only one.
        Object.Destroy(g);
        GAManager m = GAManager.Instance;
        Assert.Equal(HideFlags.HideAndDontSave, m.gameObject.hideFlags);
        Assert.Same(m, GAManager.Instance);
        Assert.Single(Object.FindObjectsOfType(typeof(GAManager)));
        Object.Destroy(m.gameObject);
        // On an object that also carries GameState, the GAManager added there becomes Instance.
        GameObject b = Level.make("Boot");
        b.AddComponent<GameState>();
        GAManager s = b.AddComponent<GAManager>();
        b.SetActive(true);
        Assert.Same(s, GAManager.Instance);
    }

    [Fact]
    public void TimerMeasuresEachIntervalInRealSeconds()
    {
        // Timer counts real time, so Thread.Sleep shows in it; the ranges allow scheduling delay,
        // and the second range checks each startTime begins a fresh interval.
        Timer t = Level.make("Timer").AddComponent<Timer>();
        t.gameObject.SetActive(true);
        Engine.Step();
        t.startTime();
        Thread.Sleep(200);
        Assert.InRange(t.stopTime(), 0.195f, 0.5f);
        t.startTime();
        Thread.Sleep(50);
        Assert.InRange(t.stopTime(), 0.045f, 0.19f);
    }
}
