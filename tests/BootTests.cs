/*
 * Checks a cold start of the game: activating an object that carries GameState must switch the
 * social platform to Play Games, request the game_launch placement, send the splash and loading
 * analytics events, keep existing prefs and create the banner. It must then load Menus after about
 * 0.1 s and sign in within a further 3 s.
 */
using UnityEngine;
using Xunit;

public class BootTests : Scene
{
    [Fact]
    public void BootStartsServicesLoadsMenusAndSignsIn()
    {
        PlayerPrefs.SetInt("saved", 1);
        GameObject boot = Level.make("GameState");
        boot.AddComponent<GameState>();
        boot.SetActive(true);

        Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
        Assert.Equal(new[] { "game_launch" }, PlayHaven.requested);
        Assert.Equal(new[] { "SplashStart", "SplashStart:LoadingStart" }, GameAnalytics.sent);
        Assert.True(PlayerPrefs.HasKey("saved"));
        Assert.NotNull(AdManager.bannerView);
        Assert.Contains("HandleAdLoaded event received.", log(() => Engine.Step()));
        Assert.Null(Application.loadedLevelName);
        Engine.Run(0.1f);
        Assert.Equal("Menus", Application.loadedLevelName);
        Assert.False(PreferenceManager.HasLogIn);
        Engine.Run(3f);
        Assert.True(PreferenceManager.HasLogIn);
        Assert.True(Social.localUser.authenticated);
    }
}
