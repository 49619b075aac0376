/*
 * Runs the gameplay HUD. Start marks the scene as gameplay and tells the object tagged
 * SpawnManager to start spawning. The buttons pause through Methods, resume by restoring
 * timeScale, show panels and forward shield and missile presses to static events. The labels show
 * a new unit's name for three seconds and the count of enemies left.
 */
using UnityEngine;

public class HudScript : MonoBehaviour
{
    public GameObject pausePanel;
    public GameObject newUnitPanel;
    public TextMesh newUnitLabel;
    public TextMesh enemiesLabel;

    public static event System.Action OnShieldPressed, OnMissilePressed;

    /// <summary>
    /// Needs an active object tagged SpawnManager that carries an EnemySpawnManager; otherwise the
    /// lookup throws.
    /// </summary>
    void Start()
    {
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>().startSpawning();
    }

    public void OnPausePressed()
    {
        Methods.pauseGame();
    }

    /// <summary>
    /// Undoes Methods.pauseGame, which pauses by setting timeScale to 0.
    /// </summary>
    public void OnResumePressed()
    {
        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }

    /// <summary>
    /// Shows the pause panel without changing timeScale.
    /// </summary>
    public void onBackPause()
    {
        pausePanel.SetActive(true);
    }

    /// <summary>
    /// Returns to gameplay after the store and does not hide any panel.
    /// </summary>
    public void onStoreClosed()
    {
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        Time.timeScale = 1;
    }

    // Invoke runs on scaled time, so the panel stays up while the game is paused.
    public void onNewUnitSpawn()
    {
        newUnitLabel.text = Constants.NEW_UNIT_NAME;
        newUnitPanel.SetActive(true);
        Invoke("hideNewUnit", 3f);
    }

    void hideNewUnit()
    {
        newUnitPanel.SetActive(false);
    }

    public void enemyhealthBarsVisible(bool visible)
    {
        // FindObjectsOfType finds only active objects, so bars on inactive enemies keep their
        // state.
        foreach (HealthScript bar in FindObjectsOfType(typeof(HealthScript)))
            bar.enabled = visible;
    }

    public void updateHUD()
    {
        // The label changes only when updateHUD is called, not when the count changes.
        enemiesLabel.text = LMC.g_enemyUnitsRemaining.ToString();
    }

    public void onShieldButton()
    {
        if (OnShieldPressed != null)
            OnShieldPressed();
    }

    public void onMissileButton()
    {
        if (OnMissilePressed != null)
            OnMissilePressed();
    }
}
