/*
 * A bootstrap object that persists across scenes. On Awake it activates Google Play Games, shows
 * launch content, logs analytics events and requests AdMob ads. It also schedules a Play Games
 * sign-in three seconds later and loads the Menus scene after 0.1 s. Because it survives scene
 * loads, Update maps Escape or Space to a back action in every scene, chosen by the shared
 * Constants.Current_Scene. OnApplicationPause shows resume content and opens the gameplay pause
 * panel on every other handled resume once a start-up grace period has passed.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using System;

public class GameState : MonoBehaviour
{

    private const float INIT_TIME = 25f;
    private bool doneInit;
    private bool shownOnce;

    private HudScript hud;

    private GameObject Pause;

    void Awake()
    {
        //Google Play initalization id needed before Admob
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();

        AdManager.ShowPHContent("game_launch"); 

		GAManager.Instance.LogDesignEvent ("SplashStart");
		GAManager.Instance.LogDesignEvent ("SplashStart:LoadingStart");
       
        // Without this, loading Menus would destroy the object, ending the back-key handling, the
        // pause handler and the sign-in coroutine.
        DontDestroyOnLoad(this.gameObject);

        Input.multiTouchEnabled = true;

        StartCoroutine("LoginPlayServices");

        // The Menus scene loads 0.1 s later, while LoginPlayServices keeps running because this
        // object survives the load.
        Invoke("loadMenusScene", 0.1f);

        //Admob
        AdManager.RequestAdmobBanner();
        AdManager.RequestAdMobInterstitial();
      
    }

    IEnumerator LoginPlayServices()
    {        
         // Sign-in waits 3 s after Awake; if the user is already authenticated, nothing further
         // happens.
         yield return new WaitForSeconds(3f);


         if (Social.localUser.authenticated == false)
         {
             Social.localUser.Authenticate((bool success) =>
             {
                 if (success)
                 {
                     Debug.Log("Log In successfull with google play games");
                     // Success is stored in PreferenceManager, and achievements are loaded so
                     // OnLoadAC can log their count.
                     PreferenceManager.HasLogIn = true;
                     Social.LoadAchievements(OnLoadAC);
                 }
                 else
                 {
                     Debug.Log("Failed to sign in with Google Play Games.");
                 }
             });
         }
    }

    public void OnLoadAC(UnityEngine.SocialPlatforms.IAchievement[] achievements)
    {

        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }


    void OnEnable()
    {
		// OnEnable first runs right after Awake, so the banner has already been requested here;
		// this line needs AdManager.bannerView to be non-null.
		AdManager.bannerView.AdLoaded += HandleAdLoaded;
    }

    void OnDisable()
    {
		AdManager.bannerView.AdLoaded -= HandleAdLoaded;
    }

	private void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}

    void loadMenusScene()
    {
        Application.LoadLevel("Menus");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Any pause or resume within the first 25 s of real time is ignored.
        // Time.realtimeSinceStartup keeps counting while the game is paused.
        if (Time.realtimeSinceStartup < INIT_TIME)
        {
            return;
        }

        // The first pause event after the grace period is only consumed. For example, a pause at
        // 30 s sets doneInit, and the resume that follows is the first one handled.
        if (!doneInit)
        {
            doneInit = true;
            return;
        }


        if (pauseStatus == false)
        {

            // shownOnce flips on every handled resume, so content and the pause panel appear on
            // the 1st, 3rd, 5th and later odd resumes. Pause events (pauseStatus true) leave it
            // unchanged.
            if (shownOnce == false)
            {
                shownOnce = true;
                AdManager.ShowPHContent("game_resume");

                if (Constants.Current_Scene == Constants.Android_Scene.GAMEPLAY)
                {
                    hud = Constants.getHud();
                    Pause = hud.pausePanel;
                    // If the HUD has no pause panel assigned, the game is not paused and only a
                    // log line is written.
                    if (Pause != null)
                    {
                        hud.onBackPause();
                        Pause.SetActive(true);
                        Debug.Log("PauseName" + Pause.name);
                    }
                    else
                        Debug.Log("No Pause");
                }
                        

            }
            else
            {
                shownOnce = false;
            }

        }

    }

    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Space))
        {
            // Back input is ignored while the player is moving and while loading, so the LOADING
            // case below is never reached.
            if (Constants.isPlayerMoving == true)
                return;

            if(Constants.Current_Scene == Constants.Android_Scene.LOADING)
                return;

            switch (Constants.Current_Scene)
            {
                case Constants.Android_Scene.SPLASH:
                    break;

                case Constants.Android_Scene.MENU:
                    Application.Quit();
                    break;


                case Constants.Android_Scene.STORE:
                    // Back from the store works only once the store tutorial has been shown. It
                    // then closes the store and returns to level select or to the HUD, depending
                    // on Constants.StoreFromMenu.
                    if (PreferenceManager.getStoreTutorialShown())
                   {
                       if (Constants.StoreFromMenu)
                       {
                           Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;
                           Constants.getStore().gameObject.SetActive(false);
                       }
                       else
                       {
                           Constants.getHud().onStoreClosed();
                           Constants.getStore().gameObject.SetActive(false);
                       }

                   }
                    break;

                case Constants.Android_Scene.LOADING:
                    break;

                case Constants.Android_Scene.GAMEPLAY:
               
                   // In gameplay, back pauses once; pressing it again while paused does nothing
                   // here.
                   if (Methods.isPaused() == false)
                   {
                       Methods.pauseGame();
                       Constants.getHud().onBackPause();
                   }
               
               
                    break;

                case Constants.Android_Scene.LEVELFAILCOMPLETE:
                    break;

                default:

                    // Any scene without its own case reloads Menus, again only after the store
                    // tutorial has been shown.
                    if (PreferenceManager.getStoreTutorialShown())
                        Application.LoadLevel("Menus");

                  

                    break;
            }

        }

    }

}
