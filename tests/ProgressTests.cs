/*
 * Checks saved progress: energy taken at level start and restored by Energy.Load, XP totals and
 * the levels they give, and Play Games reports made only after sign-in.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ProgressTests : Scene
{
    [Fact]
    public void LevelStartCostsTenAndEnergyIsKeptThroughSaveAndLoad()
    {
        Level.Build();
        Engine.Step();
        GameEnergyManager m = GameEnergyManager.GetInstance();
        // Starting the level has taken 10, leaving 90.
        Assert.Equal(90, m.getCurrentEnergy());
        // After EnergyIncrement and UpdateTimeStamp, zeroing the live values and calling Load
        // gives back 92 and a stamp taken between t and now.
        m.EnergyIncrement();
        long t = DateTime.Now.Ticks;
        m.UpdateTimeStamp();
        Energy.GetInstance().CurrentEnergy = 0;
        Energy.GetInstance().LastTimeStampTicks = 0;
        Energy.Load();
        Assert.Equal(92, m.getCurrentEnergy());
        Assert.InRange(Energy.GetInstance().LastTimeStampTicks, t, DateTime.Now.Ticks);
        Energy.GetInstance().CurrentEnergy = 5; // unsaved: consume works on the stored value
        // Consume takes 10 from the stored 92 and writes 82.
        m.ConsumeLevelEquivalentEnergy();
        Assert.Equal(82, PlayerPrefs.GetInt("CurrentEnergy"));
    }

    [Fact]
    public void XpIsSummedAndLevelsRiseOneACallWithCoinAndScore()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ok => { });
        // The two calls total 1070 XP and leave 3 coins.
        STATCONSTANTS.calculateAndSaveXp(3, 2);
        STATCONSTANTS.calculateAndSaveXp(100, 0);
        Assert.Equal(1070, PreferenceManager.getPlayerXP());
        Assert.Equal(100, STATCONSTANTS.getCurrentMaxXp());
        Assert.Equal(0, STATCONSTANTS.getPrevMaxXp());
        // Each call raises at most one level: at level 0 the bounds are 0 and 100, at level 3 they
        // are 900 and 1600, that is 100·L² and 100·(L+1)², so 1070 stops at level 3 and the fourth
        // call returns false.
        Assert.True(STATCONSTANTS.updateXpLevel());
        Assert.Equal(1, PreferenceManager.getXpLevel());
        Assert.True(STATCONSTANTS.updateXpLevel());
        Assert.True(STATCONSTANTS.updateXpLevel());
        Assert.False(STATCONSTANTS.updateXpLevel());
        Assert.Equal(3, PreferenceManager.getXpLevel());
        Assert.Equal(1600, STATCONSTANTS.getCurrentMaxXp());
        Assert.Equal(900, STATCONSTANTS.getPrevMaxXp());
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerCoins"));
        // The XP leaderboard gets the XP total, 1070.
        Assert.Contains("LEADERBOARD_ID_XP_LEVEL: 1070", log(Social.ShowLeaderboardUI));
    }

    [Fact]
    public void PlayServicesReportOnlyOnceSignedIn()
    {
        // Score L and achievement A come before sign-in, about 3 s after boot, and are dropped;
        // afterward only M and B are recorded, B at 100%.
        Level.Build();
        PlayServicesManager.SubmitScore(5, "L");
        PlayServicesManager.UnlockAchievement("A");
        Engine.Run(3.1f);
        PlayServicesManager.SubmitScore(7, "M");
        PlayServicesManager.UnlockAchievement("B");
        IAchievement[] a = null;
        Social.LoadAchievements(x => a = x);
        Assert.Equal("B", Assert.Single(a).id);
        Assert.Equal(100, a[0].percentCompleted);
        Assert.Equal(new[] { "Leaderboard M: 7", "Achievement B: 100%" },
            log(() => { PlayServicesManager.ShowLeaderboard(); PlayServicesManager.ShowAchievement(); }).Split('\n', StringSplitOptions.RemoveEmptyEntries));
    }
}
