/*
 * Runs a scripted first-play tutorial when the tutorial flag is unset, and otherwise deactivates
 * itself. The steps run welcome, movement, zoom in, zoom out, shield, missiles and completion, and
 * most of them pause the HUD and show a dialog or an animated arrow. Each step advances on a UI
 * button callback, a timer started with Invoke, or a static event from EnemyScript, HudScript or
 * MouseLook. The scene's EnemySpawnManager spawns enemies in stages, and the kill count picks the
 * next step. The listed button colliders start disabled and are re-enabled only when a step asks
 * for that button.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
    public PlayerScript player;

    public HudScript hud;

    //Game Objects
    public GameObject bg;
    public GameObject welcomeDialog;
    public GameObject moveDialog;
    public GameObject tutorialCompleteDialog;
    public GameObject instructionDialogue;
    public GameObject missileDialog;
    public GameObject instructionArrow;
    public GameObject missileArrow;
    public GameObject zoomPanel;
    public GameObject zoomArrow;
    public GameObject MovementArrow;
    public GameObject zoomOutPanel;

    public GameObject btnAirstrike;
    public GameObject btnInVul;
    public GameObject btnMines;
    public GameObject btnZoom;
    public GameObject BtnFire;
    public GameObject btnHealthUp;
    public GameObject btnPowerUp;
    public GameObject tutorial2Dialog;

    private EnemySpawnManager spawnManager;
    /// <summary>
    /// Four tutorial enemies in all: a soldier, an SMG enemy after the first kill, then grenade and
    /// bazooka enemies in the second wave.
    /// </summary>
    private const int TOTAL_ENEMIES = 4;
    private const float SECOND_WAVE_DELAY = 3f;
    private const float MISSILE_DIALOG_DELAY = 3f;
    /// <summary>
    /// Counts EnemyKilled events received since showWelcome subscribed the handlers.
    /// </summary>
    private int killCounter;

    public AudioSource alarmSound;

    //Heli
    public MoveHeli heliMove;

	// Use this for initialization
	void Start () {
    
    }

    void OnEnable()
    {
        // The spawn manager is looked up only when the tutorial will run. An object tagged
        // SpawnManager must exist, or this line throws.
        if (PreferenceManager.getGameTutorialShowin() == false)
        {
            this.spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
            Invoke("showWelcome", 1f);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    void showWelcome()
    {
        welcomeDialog.SetActive(true);
        hud.OnPausePressed();
        this.disableAllBtns();

        //Colling the event functions here because these game objects are not active when the game starts
        EnemyScript.OnEnemyKilled += EnemyKilled;
        HudScript.OnShieldPressed += this.OnShieldCompleted;
        HudScript.OnMissilePressed += this.OnMissileFired;
        MouseLook.OnZoomPressed += this.onZoomIn;
        MouseLook.OnZoomUPPressed += this.onZoomOut;
        MouseLook.OnFirePressed += this.onFire;


        // These overwrite the enemy totals for the tutorial level so that its four kills are what
        // the rest of the game counts.
        LMC.g_enemyUnitsRemaining = TOTAL_ENEMIES;
        Constants.totalEnemies = TOTAL_ENEMIES;

    }

    void OnDisable()
    {        
        // Removing a handler that was never added, as when the tutorial was already shown, has no
        // effect on a C# event.
        EnemyScript.OnEnemyKilled -= EnemyKilled;
        HudScript.OnShieldPressed -= this.OnShieldCompleted;
        HudScript.OnMissilePressed -= this.OnMissileFired;
        MouseLook.OnZoomPressed -= this.onZoomIn;
        MouseLook.OnZoomUPPressed -= this.onZoomOut;
        MouseLook.OnFirePressed -= this.onFire;
    }

    void showTutorialTwo()
    {
        hud.OnPausePressed();
        tutorial2Dialog.SetActive(true);
    }
 
    void onTutorial2DialogPressed()
    {
        enableAllBtns();
        tutorial2Dialog.SetActive(false);
        hud.OnResumePressed();
        bg.SetActive(false);
    }

    public void OnWelcomeContinuePressed()
    {
        hud.OnResumePressed();
        welcomeDialog.SetActive(false);
        bg.SetActive(false);
        hud.onStoreClosed();
        disableAllBtns();
        // After welcome is dismissed, the first soldier appears after 3 s and the movement dialog
        // after 5 s. SECOND_WAVE_DELAY is reused here as the first delay.
        Invoke("spawnEnemiesForTutorial", SECOND_WAVE_DELAY);
        Invoke("showMovementDialog", 5f);
    }

    public void showZoomDialogue()
    {
        hud.OnPausePressed();
        zoomPanel.SetActive(true);
        zoomArrow.SetActive(true);
        btnZoom.collider.enabled = true;
      // LeanTween's estimated time runs independently of Time.timeScale, so the arrow keeps
      // ping-ponging by 200 units while the HUD is paused.
      LeanTween.moveX(zoomArrow, -200f, 0.2f).setLoopPingPong().setUseEstimatedTime(true); 
    }

    public void showZoomOutDialogue()
    {
        hud.OnPausePressed();
        zoomOutPanel.SetActive(true);
        zoomArrow.SetActive(true);
        btnZoom.collider.enabled = true;
        LeanTween.moveX(zoomArrow, -200f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
    }

    public void showMovementDialog()
    {
        this.hud.enemyhealthBarsVisible(false);
        Methods.playSound(this.alarmSound);
        bg.SetActive(true);
        moveDialog.SetActive(true);
        hud.OnPausePressed();
       
       
    }

    public void OnTouchContinuePressed()
    {
        bg.SetActive(false);
        moveDialog.SetActive(false);
        // Movement is unlocked only here. The fire button collider is enabled too, and the
        // movement arrow stays up until the first fire event.
        player.controlScript.isMovementDisabled = false;
        hud.OnResumePressed();
        this.hud.enemyhealthBarsVisible(true);
        MovementArrow.SetActive(true);
        LeanTween.moveX(MovementArrow, 150f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
        BtnFire.collider.enabled = true;

    }

    public void spawnEnemiesForTutorial()
    {
        this.spawnManager.spawnTutorialEnemy(EnemyType.SOLDIER);
    }

    void EnemyKilled()
    {
        this.killCounter++;
        // Kill 1 spawns the SMG enemy and shows zoom-in 2 s later. Kill 2 shows zoom-out after 1
        // s. Kill 3 has no step. Kill 4 shows the completion dialog after 2 s. The two second-wave
        // enemies therefore account for kills 3 and 4.
        switch (this.killCounter)
        {
            case 1:
                this.spawnManager.spawnTutorialEnemy(EnemyType.SMG);
                Invoke("showZoomDialogue",2f);
                break;

            case 2:
                Invoke("showZoomOutDialogue", 1f);
                break;

          
            case 4:
                Invoke("showTutorialCompleteDialog", 2f);
                break;

        }
    }

    void showKillShotDialog()
    {
        
    }

    void OnKillShotContinuePressed()
    {
      
    }

    void onZoomIn()
    {
        hud.OnResumePressed();
        zoomArrow.SetActive(false);
        zoomPanel.SetActive(false);
        // The zoom collider is switched off again until the zoom-out step re-enables it.
        btnZoom.collider.enabled = false;
    }

    void onZoomOut()
    {
        hud.OnResumePressed();
        zoomArrow.SetActive(false);
        zoomOutPanel.SetActive(false);
        // Zooming out leads to the shield dialog 4 s later.
        Invoke("showShieldDialog", 4f);
        btnZoom.collider.enabled = false;
    }

    void onFire()
    {
        MovementArrow.SetActive(false);
    }


    void OnShieldCompleted()
    {
        enableCollider(btnInVul, false);
        instructionDialogue.SetActive(false);
        instructionArrow.SetActive(false);
        hud.OnResumePressed();
        // The second wave spawns 3 s after the shield is used, and spawnSecondWave shows the
        // missile dialog 3 s after that.
        Invoke("spawnSecondWave", SECOND_WAVE_DELAY);
    }

    void spawnSecondWave()
    {
        this.spawnManager.spawnTutorialEnemy(EnemyType.HAND_GRANADE);
        this.spawnManager.spawnTutorialEnemy(EnemyType.BAZOOKA);
        Invoke("missileDialogShow", MISSILE_DIALOG_DELAY);
    }

    void missileDialogShow()
    {
        this.hud.enemyhealthBarsVisible(false);
        // The missile step enables btnMines; OnMissileFired switches it off again.
        enableCollider(btnMines, true);
        bg.SetActive(false);
        missileDialog.SetActive(true);
        missileArrow.SetActive(true);
        LeanTween.moveX(missileArrow, 250f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
        hud.OnPausePressed();
    }

    void OnMissileFired()
    {
        enableCollider(btnMines, false);
        this.hud.enemyhealthBarsVisible(true);
        missileDialog.SetActive(false);
        missileArrow.SetActive(false);
        hud.OnResumePressed();
    }

    public void showShieldDialog()
    {
        enableCollider(btnInVul, true);
        
        bg.SetActive(false);
        instructionDialogue.SetActive(true);
        instructionArrow.SetActive(true);
        LeanTween.moveX(instructionArrow, 250f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);

        hud.OnPausePressed();
    }

    /// <summary>
    /// This only closes the shield dialog. The second wave comes from OnShieldCompleted alone.
    /// </summary>
    public void OnRojerThat()
    {
        hud.OnResumePressed();
        instructionArrow.SetActive(false);
        instructionDialogue.SetActive(false);
    }

    public void showTutorialCompleteDialog()
    {
        bg.SetActive(true);

        // The flag is stored as soon as the completion dialog appears, so leaving at this point
        // still counts the tutorial as shown.
        PreferenceManager.setGameTutorialShown();

        hud.OnPausePressed();
        tutorialCompleteDialog.SetActive(true);
    }

    public void onTutorialContinuePressed()
    {
        bg.SetActive(false);
        hud.OnResumePressed();
        tutorialCompleteDialog.SetActive(false);
        // Deactivating the object runs OnDisable, which removes all the event handlers subscribed
        // in showWelcome.
        this.gameObject.SetActive(false);

        PreferenceManager.setGameTutorialShown();


        Invoke("lvlComplete",1f);

        enableAllBtns();
    }

    public void lvlComplete()
    {
        Methods.stopSound(this.alarmSound);       
        this.spawnManager.tutorialLevelComplete();   
    }

    void disableAllBtns()
    {
        enableCollider(btnInVul, false);
        enableCollider(btnMines, false);
        enableCollider(btnHealthUp, false);
        enableCollider(btnPowerUp,false);
        enableCollider(btnAirstrike, false);
        enableCollider(btnZoom, false);
        enableCollider(BtnFire, false);

    }

    /// <summary>
    /// Only the shield, health and power-up colliders are enabled here. Mines, airstrike, zoom and
    /// fire keep whatever state earlier steps left them in.
    /// </summary>
    public void enableAllBtns()
    {
        enableCollider(btnInVul, true);
        enableCollider(btnHealthUp, true);
        enableCollider(btnPowerUp, true);
    }

    void enableCollider(GameObject btn, bool flag)
    {
        // Throws if the button is unassigned or has no collider.
        btn.collider.enabled = flag;    
    }
}
