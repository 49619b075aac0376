/*
 * Runs one shark enemy through spawn, damage, death and recycling. A spawner calls onSpawn with a
 * starting health. It caches the player, HUD and camera look script, resets health and colliders,
 * and starts movement. setDamage lowers health and refreshes the health bar; on the first drop to
 * zero or below it raises OnEnemyKilled, runs playDeathAnimation and starts recycleSelf, which
 * returns the shark through Recycle after recycleDelay. Subclasses call the base
 * playDeathAnimation, then add score and particles, while enableHeadcollider moves the hit area to
 * the head and pulses the target sprite.
 */
using System.Collections;
using UnityEngine;

public class BaseSharkScript : MonoBehaviour
{
    public float recycleDelay;
    public ParticleSystem particles;
    public AudioSource deathSound;

    public AudioSource biteSound;
    public AudioSource flyBySound;
    public AudioSource swimSound;

    private const float speed = 5f;
    private float offsetForShake = -1f;

    public HealthScript healthScript;

    /// <summary>
    /// Starting health from onSpawn, used as the denominator of the health bar, so 30 left of 120
    /// shows 0.25.
    /// </summary>
    float MAX_HEALTH;
    private GameObject target;
    float health;
    /// <summary>
    /// Set true in onSpawn and false at death, so the death block in setDamage runs once per spawn.
    /// </summary>
    bool isAlive;

    Bullet hitBullet;
    private HudScript hud;
    private PlayerScript playerScript;
    MouseLook MouseScript;
    Vector3 spawnPosition;
    private Transform targetTransform;

    public SharkMovementScript movement;
    public SharkAnimScript anim;

    public BoxCollider bodyCollider, headCollider;

    public GameObject targetSprite;
    private bool firstTime = true;
    public static event System.Action OnEnemyKilled;

    void Start()
    {
    }

    public void playBiteSound()
    {
        Methods.playSound(biteSound);
    }

    public void onSpawn(float pHealth, bool isKillShot)
    {
        gameObject.tag = "enemy";
        Constants.totalSpawn++;
        Methods.playSound(swimSound);
        if (particles != null)
        {
            particles.gameObject.SetActive(false);
        }
        // The player is looked up only on the first spawn; later spawns reuse the cached target
        // and playerScript.
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player");
            playerScript = target.GetComponent<PlayerScript>();
        }        
        MAX_HEALTH = health = pHealth;
        isAlive = true;
        bodyCollider.enabled = true;
        // Only the body collider takes hits after spawning, until enableHeadcollider swaps the
        // two.
        headCollider.enabled = false;
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
                MouseScript = GameObject.FindWithTag("MainCamera").GetComponent<MouseLook>();
        // Stored so resetEnemySettings can move the shark back to where it spawned.
        spawnPosition = transform.position;
        movement.startMovement(isKillShot);
    }

    void playFlyBySound()
    {
        Methods.playSound(flyBySound);
    }

    void OnTriggerEnter(Collider collider)
    {
    }

    public void resetEnemySettings()
    {
        transform.position = spawnPosition;
    }

    public void setDamage(float damage)
    {
        // During the tutorial kill shot, hits change neither health nor the health bar.
        if (Constants.isTutorialKillShot)
        {
            return;
        }
        health -= damage;
		setHealthBar ();

        // With 50 health, two hits of 30 leave 20 and then -10, and only the second hit enters
        // here; later hits still lower health, but isAlive is false and nothing else runs.
        if (health <= 0 && isAlive == true)
        {
            healthScript.enabled = false;
            LMC.g_enemyUnitsRemaining--;
            if (OnEnemyKilled != null)
            {
                OnEnemyKilled();
            }
            
            isAlive = false;
            transform.collider.enabled = false;
            playDeathAnimation();
            // The coroutine is started by its name, so renaming recycleSelf requires changing this
            // string.
            StartCoroutine("recycleSelf");
        }
    }

    public bool sharkAlive()
    {
        return isAlive;
    }

    private void setHealthBar()
    {
        // On the killing hit this still shows the bar, because setDamage clears isAlive only
        // afterwards and then disables the bar.
        if (!isAlive)
        {
            return;
        }
        healthScript.enabled = true;
        healthScript.setHealth(health / MAX_HEALTH);
    }

    IEnumerator recycleSelf()
    {
        yield return new WaitForSeconds(recycleDelay);
        // The boss flag is cleared before the spawn manager is told, so the next shark to die
        // takes the plain recycle branch.
        if (Constants.isBossShark)
        {
            EnemySpawnManager spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
            Constants.isBossShark = false;
            spawnManager.tutorialLevelComplete();
            this.Recycle();
        }
        else
        {
			this.Recycle();
        }

    }

    public void instantRecycle()
    {
        Time.timeScale = 1f;
		this.Recycle();
    }

    public virtual void playDeathAnimation()
    {
        // Only a time scale of exactly 0.1 is put back to 1; any other value is left as it is.
        if (Time.timeScale == 0.1f)
        {
            Time.timeScale = 1f;
        }
        Methods.stopSound(swimSound);
        Vector3 position = transform.position;
        Vector3 targetPosition = new Vector3(position.x, position.y - 10f, position.z + 3f);
        movement.stopMovement();
        // A shark caught in its attack animation is tweened 10 units down and 3 forward over one
        // second; in any other state it dies in place.
        if (anim.getCurrentAnim() == SharkAnimScript.AnimState.ATTACK)
        {
            LeanTween.move(gameObject, targetPosition, 1f);
        }
        anim.playAnimation(SharkAnimScript.AnimState.DEATH, false);
        // Stops the ping-pong scale tween from enableHeadcollider and resets the sprite's scale,
        // so the next spawn starts at size 1.
        LeanTween.cancel(targetSprite);
        targetSprite.SetActive(false);
        targetSprite.transform.localScale = Vector3.one;
        MouseScript.SlowThenStopGuns();
        // Replaces the enemy tag that onSpawn set.
        gameObject.tag = "dead";
        Methods.playSound(deathSound);
    }

    public virtual void OnStartingFire()
    {
    }

    public virtual void OnGunFired()
    {
    }

    public void enableHeadcollider()
    {
        headCollider.enabled = true;
        bodyCollider.enabled = false;

        targetSprite.SetActive(true);
        // Pulses between scale 1 and 1.2 every quarter second; estimated time keeps the pulse
        // running independent of Time.timeScale.
        LeanTween.scale(targetSprite, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong().setUseEstimatedTime(true);
    }

    public void lookAtPlayer()
    {
        // Finds the player by tag on every call instead of using the cached target.
        transform.LookAt(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position);

        // keep only the rotation around y
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
    }

    public GameObject getTarget()
    {
        return target;
    }

}
