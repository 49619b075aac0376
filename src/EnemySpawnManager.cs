/*
 * Runs a level's enemy waves. Awake creates the pools and caches the spawn points, then
 * startSpawning charges level energy and either sets up the tutorial or starts spawnRoutine.
 * spawnRoutine asks the level manager for enemy ids and takes each enemy from its pool at a
 * rotating spawn point until LMC.g_enemyUnitsRemaining reaches zero. After that it spawns the boss
 * or raises OnLevelCompleted. Kill events from EnemyScript feed OnEnemyKilled, which can dequeue
 * follow-up enemies per category.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class EnemySpawnManager: MonoBehaviour{


	private const float COMMON_SPAWN_POINT = 50f;

	/// <summary>
	/// Seconds between a ground gun being killed and groundGunSpawn running.
	/// </summary>
	private const float GROUND_GUN_DELAY = 5f;

	/// <summary>
	/// Sets both the tutorial enemy total and the number of tutorialSpawnRoutine iterations.
	/// </summary>
	private const int TUTORIAL_ENEMIES = 4;

	/// <summary>
	/// Seconds spawnRoutine waits after the last unit before showing the boss or completing the
	/// level.
	/// </summary>
	public float levelCompleteOrBossShowDelay;


	public GameObject LevelCompleteFailPrefab;

	private float mBulletsTimerFistStart;

	private int mTanksDestroyed;

	private int mCoptersDestroyed;

	private int mSoldiersDestroyed;

	private int mTotalKillBonus;

	private int mEnemyCountTutorial;

	private float mPlayerHealth;

	/// <summary>
	/// Seconds spawnRoutine waits before its first spawn.
	/// </summary>
	private float mStartSpawnDelay = 5f;

	private float mGrenadeNextActiveTime = 0.05f;

	/// <summary>
	/// Shared by both coroutines, so a value set by spawnRoutine carries over to any later wait.
	/// </summary>
	private float spawnTimer = 1f;

	private PlayerScript player;

	private AsLevelManager asLevelManagerScript;

	private List<EnemyScript> enemyList;

	private int tutorialEnemyCounter;

	private List<string> subsets;

	private int[] spawnDirections;

	private string combinationString;

	private int pointCounter;

	private bool isPlaneLevel;

	private int prevSpawnPoint = -1;


	public GameObject[] tutorialPoints;

	public StickmanKnife stickmanKnifePrefab;
	public StickmanAxe stickmanAxePrefab;
	public Stickman stickmanPrefab;

	public StickmanCapKnife stickmanCapKnfiePrefab;
	public StickmanCapAxe stickmanCapAxePrefab;
	public StickmanCap stickmanCapPrefab;

	public StickmanBossBat stickmanBossBatPrefab;
	public StickmanBossAxe stickmanBossAxePrefab;

	/// <summary>
	/// Static, so listeners subscribe once on the type rather than on a manager instance.
	/// </summary>
	public static event Action OnLevelCompleted;

	private bool isKillShotShark;



	public Transform bossSpawnPoint;

	public BossSharkScript bossSharkPrefab;

	public SpawnPositionHandler spawnPositionHandler;

	Queue<EnemyData> enemySoldierQueue;

	Queue<EnemyData> enemyTankQueue;

	Queue<EnemyData> enemyGroundGunQueue;

	List<GameObject> spawnPointList ;

	public GameObject SpawnPointParent;



	/// <summary>
	/// Pairs with OnDisable so a disabled manager stops getting kill events from the static
	/// EnemyScript event.
	/// </summary>
	void OnEnable(){
		EnemyScript.OnEnemyKilledSpawnManager += OnEnemyKilled;
	}

	void OnDisable(){
		EnemyScript.OnEnemyKilledSpawnManager -= OnEnemyKilled;

	}
	/// <summary>
	/// The pools and spawnPointList must exist before startSpawning or any spawn call runs.
	/// </summary>
	void Awake () {

		enemySoldierQueue = new Queue<EnemyData> ();
		enemyTankQueue = new Queue<EnemyData> ();
		enemyGroundGunQueue = new Queue<EnemyData> ();
		asLevelManagerScript = new AsLevelManager ();
		subsets = Methods.generateSubset ("0123");
		// Sets gravity for the whole physics scene, not just enemies.
		Physics.gravity=new Vector3(0,-(9.8f),0);
		enemyList = new List<EnemyScript> ();
		savePoints ();
		createPools ();
		saveSpawnPoints();
		player = Methods.getPlayer ().GetComponent<PlayerScript> ();
		pointCounter = 0;


	}

	void savePoints ()
	{
		
	}

	/// <summary>
	/// A false tutorial preference selects the tutorial path, which only sets the counts to 4;
	/// onTutorialSpawning starts the tutorial spawns separately.
	/// </summary>
	public void startSpawning()
	{
		GameStatePersistenceManager.LevelStartCallbackFunction ();
		if (asLevelManagerScript.IsBossLevel ()) {
		}
		if(!PreferenceManager.getGameTutorialShowin()){
			Constants.totalEnemies = TUTORIAL_ENEMIES;
			LMC.g_enemyUnitsRemaining = TUTORIAL_ENEMIES;
		}else{
			LMC.g_enemyUnitsRemaining = asLevelManagerScript.getTotalEnemies();
			// Started by name, so renaming spawnRoutine breaks this call without a compile error.
			StartCoroutine ("spawnRoutine");
		}
		Constants.getHud ().updateHUD ();

	}


	/// <summary>
	/// Each stickman pool starts with 6 instances and the boss pool with 1.
	/// </summary>
	void createPools()
	{
		ObjectPool.CreatePool<StickmanKnife> (stickmanKnifePrefab, 6);
		ObjectPool.CreatePool<StickmanAxe> (stickmanAxePrefab, 6);
		ObjectPool.CreatePool<Stickman> (stickmanPrefab, 6);

		ObjectPool.CreatePool<StickmanCapKnife> (stickmanCapKnfiePrefab, 6);
		ObjectPool.CreatePool<StickmanCapAxe> (stickmanCapAxePrefab, 6);
		ObjectPool.CreatePool<StickmanCap> (stickmanCapPrefab, 6);

		ObjectPool.CreatePool<StickmanBossBat> (stickmanBossBatPrefab, 6);
		ObjectPool.CreatePool<StickmanBossAxe> (stickmanBossAxePrefab, 6);
		ObjectPool.CreatePool<BossSharkScript> (bossSharkPrefab, 1);
	}

	void saveSpawnPoints(){
		spawnPointList = new List<GameObject> ();

		// Keeps only the direct children of SpawnPointParent, in hierarchy order; their order sets
		// which index each spawn uses.
		foreach(Transform trans in SpawnPointParent.transform){
			spawnPointList.Add (trans.gameObject);
		}
	}

	public void onTutorialSpawning(){
		StartCoroutine ("tutorialSpawnRoutine");
	}

	public void tutorialLevelComplete()
	{
		if (OnLevelCompleted != null) {
			OnLevelCompleted ();
		}

	}

	public void spawnBoss(){
		// The boss takes its health from index 7, the same entry the axe boss uses.
		BossSharkScript boss = ObjectPool.Spawn<BossSharkScript> (bossSharkPrefab, bossSpawnPoint.position, bossSpawnPoint.rotation);
		boss.OnBossSpawn (asLevelManagerScript.getEnemyHealth (7), isKillShotShark);
		// The coroutine runs on the boss, so it stops when the boss object is disabled.
		boss.StartCoroutine (boss.MouthAnimTest ());
	}

	IEnumerator tutorialSpawnRoutine()
	{
		// Each pass waits spawnTimer before spawning, so with the initial 1 second the four
		// enemies appear at about 1, 2, 3 and 4 seconds.
		for (tutorialEnemyCounter = 0; tutorialEnemyCounter < TUTORIAL_ENEMIES; tutorialEnemyCounter++) {
			yield return new WaitForSeconds (spawnTimer);
			spawnTutorialEnemy (tutorialEnemyCounter);
		}
	}

	IEnumerator spawnRoutine()
	{
		yield return new WaitForSeconds (mStartSpawnDelay);

		while(LMC.g_enemyUnitsRemaining>0)
		{
			// While paused or after the player dies, nothing spawns and the last spawnTimer is
			// reused as the recheck interval.
			if (!Methods.isPaused () && !player.isPlayerDead ()) {
				int Id = asLevelManagerScript.generateEnemyId ();
				// An id of -1 from the level manager skips this turn but still waits.
				if(Id != -1)
				{
					spawnEnemy (Id);
				}

				//generate spawn point time
				spawnTimer = Methods.getRandomNumber (200, 350) / 100f;
			}

			// For example, a random 275 gives 2.75 seconds until the next spawn.
			yield return new WaitForSeconds (spawnTimer);
		}

		yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
		if (asLevelManagerScript.IsBossLevel ()) {
			spawnBoss ();
		}
		else if (OnLevelCompleted != null) {
			OnLevelCompleted ();
		}
	}

	/*** Spawn Tutorial Enemy, and sets its properties*/
	public void spawnTutorialEnemy(int Id){
		Constants.totalSpawn++;
		//change the id to specific id
		if (Id == EnemyType.HAND_GRANADE) {
			// Remapped ids become indexes into spawnPointList, so SpawnPointParent needs enough
			// children for the largest one.
			Id = 9;
		} else if (Id == EnemyType.BAZOOKA) {
			Id = 7;
		}

		// Every tutorial enemy is a knife stickman with type-0 health; Id only chooses the spawn
		// point.
		StickmanKnife knife = ObjectPool.Spawn<StickmanKnife> (stickmanKnifePrefab, getTutorialFixedSpawnPoint(Id), Quaternion.Euler (0, 0, 0));
		knife.onStickmanKnifeSpawn (asLevelManagerScript.getEnemyHealth (0));

	}

	/**Spawn enemy enemy , sets properties and it's parameters*/

	public void spawnEnemy(int Id)
	{
		// Ids outside 0–7 match no case and spawn nothing.
		switch (Id) {
		case 0: 
			StickmanKnife knife = ObjectPool.Spawn<StickmanKnife> (stickmanKnifePrefab, getFixedSpawnPoint (), Quaternion.Euler (0, 0, 0));
			knife.onStickmanKnifeSpawn (asLevelManagerScript.getEnemyHealth (0));
			break;
		case 1:
			StickmanAxe axe = ObjectPool.Spawn<StickmanAxe> (stickmanAxePrefab, getFixedSpawnPoint (), Quaternion.Euler (0, 0, 0));
			axe.onStickmanAxeSpawn (asLevelManagerScript.getEnemyHealth (1));
			break;
		case 2: 
			Stickman stickman = ObjectPool.Spawn<Stickman> (stickmanPrefab, getFixedSpawnPoint (), Quaternion.Euler (0, 0, 0));
			stickman.onStickmanSpawn (asLevelManagerScript.getEnemyHealth (2));
			break;

		case 3:
			StickmanCapKnife knifeCap = ObjectPool.Spawn<StickmanCapKnife> (stickmanCapKnfiePrefab, getFixedSpawnPoint (), Quaternion.Euler (0, 0, 0));
			knifeCap.onStickmanCapKnifeSpawn(asLevelManagerScript.getEnemyHealth(3));
			break;
		case 4:
			StickmanCapAxe axeCap = ObjectPool.Spawn<StickmanCapAxe> (stickmanCapAxePrefab, getFixedSpawnPoint (), Quaternion.Euler (0, 0, 0));
			axeCap.onStickmanCapAxeSpawn(asLevelManagerScript.getEnemyHealth(4));
				
			break;
		case 5:
			StickmanCap stickmanCap = ObjectPool.Spawn<StickmanCap> (stickmanCapPrefab, getFixedSpawnPoint (), Quaternion.Euler (0, 0, 0));
			stickmanCap.onStickmanCapSpawn(asLevelManagerScript.getEnemyHealth(5));
			break;
		case 6:
			StickmanBossBat batBoss = ObjectPool.Spawn<StickmanBossBat> (stickmanBossBatPrefab, getFixedSpawnPoint (), Quaternion.Euler (0, 0, 0));
			batBoss.onStickmanBossBatSpawn(asLevelManagerScript.getEnemyHealth(6));
			break;
		case 7:
			StickmanBossAxe axeBoss = ObjectPool.Spawn<StickmanBossAxe> (stickmanBossAxePrefab, getFixedSpawnPoint (), Quaternion.Euler (0, 0, 0));
			axeBoss.onStickmanBossAxeSpawn(asLevelManagerScript.getEnemyHealth(7));
			break;
		}
	}
	private Vector3 getFixedSpawnPoint(){
		// With 3 points and totalSpawn 7 this picks index 1; an empty list makes the modulo throw.
		return spawnPointList[Constants.totalSpawn % spawnPointList.Count].transform.position;
	
	}

	private Vector3 getTutorialFixedSpawnPoint(int id){
		return spawnPointList[id].transform.position;

	}

	public void refreshList()
	{
		enemyList.Clear ();
	}

	public List<EnemyScript> getEnemyList()
	{
		return enemyList;
	}
	public void recycleAllEnemies()
	{
		for(int i=0;i<enemyList.Count;i++)
		{
			// Only active enemies are sent back to their pools; the list itself is left as is.
			if (enemyList [i].gameObject.activeSelf) {
				enemyList [i].Recycle ();
			}
		}
	}

	public AsLevelManager getLevelManager()
	{
		return asLevelManagerScript;
	}





	void OnEnemyKilled(Constants.EnemyType type)
	{
		switch (type) {
		case Constants.EnemyType.SOLDIER:
			{ 
				if (enemySoldierQueue.Count != 0) {
				
					EnemyData data = enemySoldierQueue.Dequeue ();
					spawnEnemy (data.type);
				}
				break; 
			}
		case Constants.EnemyType.VEHICLE:
			{ 
				if (enemyTankQueue.Count != 0) {

					EnemyData data = enemyTankQueue.Dequeue ();
					spawnEnemy (data.type);
				}
				break;
			}
		case Constants.EnemyType.GROUNDGUN:
			{
				// Invoked by name after 5 seconds, so renaming groundGunSpawn breaks it silently.
				Invoke ("groundGunSpawn", GROUND_GUN_DELAY);
			
				break;
			}
		}
	}

	void groundGunSpawn()
	{
		if (enemyGroundGunQueue.Count != 0) {

			EnemyData data = enemyGroundGunQueue.Dequeue ();
			spawnEnemy (data.type);
		}
	}
}
