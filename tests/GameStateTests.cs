/*
 * Covers GameState's handling of the Android back key and of the app pausing and resuming. A
 * helper sets the current scene and releases Escape for one frame; the tests then read timeScale,
 * the pause panel, the store's active flag, the loaded level, the quit request and the PlayHaven
 * placements requested.
 */
using UnityEngine;
using Xunit;
using S = Constants.Android_Scene;

public class GameStateTests : Scene
{
    /// <summary>
    /// The scene is set first so the back handler reads it on the frame the key is released.
    /// </summary>
    static void back(S s) { Constants.Current_Scene = s; Engine.ReleaseKey(KeyCode.Escape); Engine.Step(); }

    [Fact]
    public void BackPausesGameplayAndShowsPausePanelUnlessPlayerMoves()
    {
        Level l = Level.Build();
        Engine.Step();
        // While the player moves, back leaves time running and the panel hidden; releasing Space
        // once the player stops pauses and shows the panel.
        Constants.isPlayerMoving = true;
        back(S.GAMEPLAY);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(l.hudScript.pausePanel.activeSelf);
        Constants.isPlayerMoving = false;
        Engine.ReleaseKey(KeyCode.Space);
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(l.hudScript.pausePanel.activeSelf);
        back(S.GAMEPLAY); // back never resumes
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void BackBySceneQuitsClosesStoreOrGoesToMenus()
    {
        Level.Build();
        GameObject store = Level.make("Store", "Store");
        store.SetActive(true);
        // On this pass none of these scenes loads a level, and back from the store leaves it open.
        Engine.Run(0.2f);
        Application.loadedLevelName = null;
        foreach (S s in new[] { S.SPLASH, S.LOADING, S.LEVELFAILCOMPLETE, S.LEVELSELECT, S.STORE }) back(s);
        Assert.Null(Application.loadedLevelName);
        Assert.True(store.activeSelf);
        // Once the store tutorial has been shown, back closes the store: to LEVELSELECT when it
        // was opened from the menu, else to GAMEPLAY with time set running again.
        PlayerPrefs.SetInt("StoreTutorialShown", 1);
        Constants.StoreFromMenu = true;
        back(S.STORE);
        Assert.Equal(S.LEVELSELECT, Constants.Current_Scene);
        Assert.False(store.activeSelf);
        store.SetActive(true);
        Constants.StoreFromMenu = false;
        Time.timeScale = 0f;
        back(S.STORE);
        Assert.Equal(S.GAMEPLAY, Constants.Current_Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(store.activeSelf);
        Assert.False(Engine.quitRequested);
        // Back from LEVELSELECT now loads Menus, and back from MENU requests quit.
        back(S.LEVELSELECT);
        Assert.Equal("Menus", Application.loadedLevelName);
        back(S.MENU);
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void ResumeAfterInitShowsAdAndPausePanelEveryOtherTime()
    {
        Level l = Level.Build();
        Engine.Step();
        GameObject p = l.hudScript.pausePanel;
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        // After 25 s the pause is ignored, but the resume shows the pause panel and requests
        // game_resume; the next pair does neither, so they alternate.
        Engine.Run(25f);
        Engine.ApplicationPause(true); // first after init: ignored
        Assert.False(p.activeSelf);
        Engine.ApplicationPause(false);
        Assert.True(p.activeSelf);
        p.SetActive(false);
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        Assert.False(p.activeSelf);
        Assert.Equal(new[] { "game_launch", "game_resume" }, PlayHaven.requested);
        // In the menu a resume requests game_resume but shows no pause panel.
        Constants.Current_Scene = S.MENU;
        Engine.ApplicationPause(false);
        Assert.False(p.activeSelf);
        Assert.Equal(new[] { "game_launch", "game_resume", "game_resume" }, PlayHaven.requested);
    }
}
