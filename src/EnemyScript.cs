/*
 * Drives an enemy, reused after Recycle, through spawn, approach, attack and death. onSpawn resets
 * health, colliders and tag, finds the player, and starts a coroutine that steers the NavMeshAgent
 * toward the player until it is within stopDistance; there the enemy stops and begins firing.
 * Damage from explosion triggers or setDamage lowers health and updates the health bar. The first
 * hit that takes health to zero or below runs the death sequence once, raises the kill events and
 * recycles the object after recycleDelay seconds. Subclasses hook in through OnStartingFire,
 * OnGunFired and playDeathAnimation.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemyScript : MonoBehaviour {
	const float speed = 5.0f;
	const float HEALTHBAR_SHOW_DELAY = 2.0f;
	
	public Constants.EnemyType enemyType;
	public WeaponScript weapon;
	
	
	float rad, rotationAngle, mpX, mpZ;
	public float circleSpeed, radius, height;
	float angle = 270F;
	
	/// <summary>
	/// The movement coroutines flip this every frame, so the 0.000001 nudge alternates direction
	/// and the position returns to where it was every second frame.
	/// </summary>
	float offsetForShake = -1f;
	
	public ParticleEmitter particlesE;
	GameObject origin;
	float MAX_HEALTH;
	
	public float stopDistance = 10.0f;
	bool isFirstTime = true;
	
	GameObject target;
	
	public float health;
	
	
	Bullet hitBullet;
	
	PlayerScript playerScript;
	
	bool isFiring;

	bool isAlive;

	public float recycleDelay;
	
	public AudioSource deathSound;
	
	HudScript hud;
	
	public static event System.Action OnEnemyKilled;
	public static event System.Action<Constants.EnemyType> OnEnemyKilledSpawnManager;
	
	 MouseLook MouseScript;
	private Vector3 spawnPosition;
	
	public HealthScript healthScript;
	
	
	//Movement Details
	private SPData posData;
	
	public NavMeshAgent self;
	public float rotationSpeed;
	public float moveSpeed;
	
	public bool isBoss;
	
	public AudioSource vehicleMoveSound;
	public CapsuleCollider headCollider;
	
	public float damage;
	
	public StickmanAnimationController animScript;
	public AudioSource enemySteps;
	
	#region Init
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Must be called on each spawn, including reuse: it restores what a death turned off
	/// (colliders, enemy tag, non-kinematic body) and restarts NavMesh movement.
	/// </summary>
	public void onSpawn(float pHealth)
	{
		MAX_HEALTH =health = pHealth;
		isAlive = true;
		isFiring = false;
		
		if(transform.collider != null)
		{
			transform.collider.enabled = true;
		}
		
		if(headCollider != null)
		{
			headCollider.enabled = true;
		}
		
		
		hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
		MouseScript = GameObject.FindWithTag("MainCamera").GetComponent<MouseLook>();
		gameObject.tag = "enemy";
		Constants.totalSpawn++;
		
		// The player, its PlayerScript and the agent are looked up only once, so a reused enemy
		// keeps its earlier references.
		if (target == null) 
		{
			target = GameObject.FindGameObjectWithTag("Player");
			playerScript = target.GetComponent<PlayerScript>();
			self = GetComponent<NavMeshAgent>();
		}
		gameObject.rigidbody.isKinematic = false;
		
		if(self != null)
		{
			StartCoroutine("moveToTargetNavMesh");
			Methods.playSound(enemySteps);
		}
		
	}
	
	#endregion Init
	
	IEnumerator moveToTargetNavMesh()
	{
		float distance = 0;
		// Re-enables the agent each time the coroutine starts; while the loop runs, the agent is
		// disabled on reaching firing range and is not turned back on here.
		self.enabled = true;
		while (true) {
			yield return new WaitForEndOfFrame();
			
			offsetForShake *= -1;
			gameObject.transform.Translate(0.000001f * offsetForShake,0f,0f);
			
			if (target != null) {
				if (!playerScript.isPlayerDead ()) {
					Vector3 targetPos = playerScript.gameObject.transform.position;
					distance = Vector3.Distance (targetPos, gameObject.transform.position);
					// Example: with stopDistance 10, a player 12 units away only updates the
					// destination, while at 8 units the enemy halts and fires, provided isFiring
					// is still false.
					if (distance > stopDistance) {
						
						if (self.enabled) {
							self.destination = targetPos;
						}
					} else {
						if (!isFiring) {
							Debug.Log ("*****************Distance" + distance);
							Methods.stopSound(enemySteps);
							self.enabled = false;
							startFiring ();
						}
					}
				} else {
					if (isFiring) {
						stopFiring ();
					}
				}
			}
			yield return Methods._sync (this);
		}   
	}
	
	IEnumerator translateABit()
	{
		while (true) {
			yield return new WaitForEndOfFrame();
			
			offsetForShake *= -1;
			gameObject.transform.Translate(0.000001f * offsetForShake,0f,0f);
			yield return Methods._sync (this);
		}
	}
	
	
	IEnumerator moveToTargetSimple()
	{
		
		Debug.Log ("Simple");
		while (true) {
			yield return new WaitForEndOfFrame();
			offsetForShake *=-1;
			gameObject.transform.Translate(0.000001f * offsetForShake,0f,0f);
			if (target != null) {
				if (!playerScript.isPlayerDead ()) {
					float distance = Vector3.Distance (posData.targetPos.position, gameObject.transform.position);
					if (distance > stopDistance) {
						transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (
							posData.targetPos.position - transform.position), rotationSpeed * Time.deltaTime);
						transform.position += transform.forward * moveSpeed * Time.deltaTime;
					} else {
						if (!isFiring) {
							startFiring ();
						}
					}
				} else {
					if (isFiring) {
						stopFiring ();
					}
				}
			}
			yield return Methods._sync (this);
		}
		
	}
	
	void OnTriggerEnter (Collider collider) {

		if(collider.name.Equals("P_Explosion"))
		{
				Debug.Log ("LaserDamage======="+ Constants.LASER_DAMAGE);
				setDamage(Constants.LASER_DAMAGE);
		}
		else if(collider.name.Equals("A_Explosion"))
		{
				Debug.Log ("AirStrikeDamage======="+ Constants.AIRSTRIKE_DAMAGE);
				setDamage(Constants.AIRSTRIKE_DAMAGE);
		}
	}
	
	public void setDamage (float damage) {
		
		// Health is lowered and the bar updated before the death check, so the killing hit still
		// passes its fraction (zero or less) to the bar; for example, 30 health taking 40 damage
		// sends -10/MAX_HEALTH.
		health -= damage;
		
		setHealthBar();
		
		
	   animScript.setAnimState(StickmanAnimationController.AnimState.GOT_HIT);
		// isAlive is cleared inside this block, so later hits on a dead enemy skip it and the
		// death sequence runs only once.
		if (health <= 0 && isAlive) {
			
			if(posData != null)
			{
				posData.isFree = true;
			}
			
			
			healthScript.enabled = false; 

			LMC.g_enemyUnitsRemaining--;

			// When the count reaches one, setkillShot waits 0.3 seconds and sets
			// Constants.isKillShot only if exactly one is still remaining.
			if (LMC.g_enemyUnitsRemaining == 1) {
				StartCoroutine("setkillShot");
			}
			
			if (OnEnemyKilled != null) {
				OnEnemyKilled();
			}
			
			if(OnEnemyKilledSpawnManager != null) {
				OnEnemyKilledSpawnManager(enemyType);
			}
			isAlive = false;
			
			if(transform.collider != null)
			{
				transform.collider.enabled = false;
				
				if(headCollider != null)
				{
					headCollider.enabled = false;
				}
			}
			
			stopMovement();
			
			playDeathAnimation();
			StartCoroutine("recycleSelf");

		}
	}
	
	IEnumerator setkillShot() {
		yield return new WaitForSeconds(0.3f);

		if (LMC.g_enemyUnitsRemaining == 1) {
			Constants.isKillShot = true;
		}
	}


	
	
	//Stops movement
	public void stopMovement()
	{
			Methods.stopSound(enemySteps);
			// Stopping by name works only because onSpawn started the coroutine with its string
			// name.
			StopCoroutine ("moveToTargetNavMesh");
	}
	
	void setHealthBar () {
		
		if(!isAlive) {
				return;
		}
		
		healthScript.enabled = true;
		
		healthScript.setHealth(health/MAX_HEALTH);
	}
	
	
	//Goes down to the pool of objects
	IEnumerator recycleSelf() {
		yield return new WaitForSeconds(recycleDelay);
		this.Recycle();		
	}
	
	
	/// <summary>
	/// Base death handling that subclasses extend: it halts firing and movement, makes the body
	/// kinematic, retags the object as dead and, for soldiers, counts a kill shot.
	/// </summary>
	public virtual void playDeathAnimation () {
		
		stopFiring();
		
		gameObject.rigidbody.isKinematic = true;
		self.enabled = false;
		if(headCollider != null)
		{
			headCollider.enabled = false;
		}
		
		
		if(isWeaponThrower)
		{
			animScript.setAnimState(StickmanAnimationController.AnimState.WALK);
		}
		stopMovement();
		MouseScript.SlowThenStopGuns();
		gameObject.tag = "dead";
		Methods.playSound(deathSound);

		if(enemyType == Constants.EnemyType.SOLDIER)
		{
			
			PreferenceManager.upgradeKillShots(1);
			int killShots = PreferenceManager.getKillShots();
		
			// Achievements unlock only when the stored count equals exactly 1, 5, 10 or 50; other
			// counts do nothing.
			switch(killShots)
			{
			case 1:
				PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HEAD_SHOT_1");
				break;
			case 5:
				PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HEAD_SHOT_5");
				break;
			case 10:
				PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HEAD_SHOT_10");
				break;
			case 50:
				PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HEAD_SHOT_50");
				break;	
			}
		}
	}

/// <summary>
/// Marks the enemy as firing, which keeps the movement loops from calling this again, then lets
/// subclasses react through OnStartingFire.
/// </summary>
void startFiring () {
	Methods.playSound(vehicleMoveSound);
		animScript.setAnimState(StickmanAnimationController.AnimState.ATTACK);
		isFiring = true;
		OnStartingFire ();
	}
	
	
	void stopFiring () {
		isFiring = false;
	}

	public void setPlayerDemage()
	{
		// Throwers fly weaponObject over 0.5 seconds to a point 2 units above the player and apply
		// damage only when the tween completes; other enemies damage the player at once.
		if(isWeaponThrower && weaponObject != null)
		{
			
			weaponOrignalPos = weaponObject.transform.position;
			
			LeanTween.move (weaponObject , new Vector3(playerScript.gameObject.transform.position.x , playerScript.gameObject.transform.position.y + 2f , playerScript.gameObject.transform.position.z) ,0.5f).setOnComplete(setThrowDamage);
			
		}
		else
		{
			playerScript.setDamage(damage,false);
		}
	}
	
	void setThrowDamage()
	{
		LeanTween.moveLocal (weaponObject , Vector3.zero ,0.0001f);
		playerScript.setDamage(damage,false);
		animScript.setAnimState(StickmanAnimationController.AnimState.IS_ATTACK_IDLE);
		
		StartCoroutine("attackAgain");
	}
	
	IEnumerator attackAgain()
	{
		yield return new WaitForSeconds(1.5f);
		animScript.setAnimState(StickmanAnimationController.AnimState.IS_IDLE_ATTACK);
	}

	public virtual void OnStartingFire () {
        
    }
	
	public virtual void OnGunFired () {
        
    }
	
	public void lookAtPlayer()
	{		
		transform.LookAt(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position);
		// Keeps only the yaw, so the enemy turns to face the player without tilting.
		transform.eulerAngles = new Vector3(0f,transform.eulerAngles.y,0f);
	}
	
	public GameObject getTarget()
	{
		return target;
	}
	
	public bool isWeaponThrower;
	public GameObject weaponObject;
	private Vector3 weaponOrignalPos;
}
