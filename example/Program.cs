// The start: does the engine's part for the gameplay level. It builds the objects the level's scene holds,
// then steps frames, aiming the camera at the nearest enemy and pressing the HUD's fire button as a player
// would, and delivers the attack animations' events, until the level is completed or the player dies.
// Usage: dotnet run --project example [level]. The tests build their scenes with the same Level.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the built scene's main objects; Build makes one, and Play runs it.
/// </summary>
public class Level
{
    public GameObject player, cameraObject, spawner, hud;
    public PlayerScript playerScript;
    public MouseLook mouseLook;
    public EnemySpawnManager spawnManager;
    public HudScript hudScript;
    /// <summary>
    /// Set only by the OnLevelCompleted handler that Build adds, and Play stops once it is true.
    /// </summary>
    public bool completed;

    // An object is built inactive, its fields set, then it is activated, as a scene loads it.
    public static GameObject make(string name, string tag = "Untagged", Transform parent = null)
    {
        GameObject g = new GameObject(name) { tag = tag };
        // Deactivated first, so Awake and OnEnable of components added later wait for
        // SetActive(true), when their fields are set. Objects never activated here, such as the
        // prefabs, stay inactive.
        g.SetActive(false);
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Makes an inactive trigger box 2 units on each side that carries an Explosion, for bullets to
    /// spawn.
    /// </summary>
    public static Explosion explosion(string name)
    {
        GameObject g = make(name);
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(2f, 2f, 2f);
        return g.AddComponent<Explosion>();
    }

    /// <summary>
    /// The bar draws with one 1x1 texture for both the background and the bar. It starts disabled,
    /// and HudScript.enemyhealthBarsVisible switches all bars together.
    /// </summary>
    public static HealthScript healthBar(GameObject g)
    {
        g.AddComponent<Renderer>();
        HealthScript bar = g.AddComponent<HealthScript>();
        bar.renderObject = g;
        bar.bgTexture = bar.barTexture = new Texture2D(1, 1);
        bar.enabled = false;
        return bar;
    }

    public static T stickman<T>(string name) where T : EnemyScript
    {
        GameObject g = make(name);
        g.AddComponent<Rigidbody>();
        // A centre of (0,1,0) and a size of (1,2,1) span from the feet at y 0 to y 2, which is why
        // Play aims one unit above an enemy.
        g.AddComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
        g.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
        // This Animator is where Play reads the isAttack flag.
        g.AddComponent<Animator>();
        g.AddComponent<NavMeshAgent>();
        T enemy = g.AddComponent<T>();
        enemy.enemyType = Constants.EnemyType.SOLDIER;
        enemy.stopDistance = 3f;
        enemy.recycleDelay = 2f;
        enemy.damage = 5f;
        enemy.healthScript = healthBar(g);
        enemy.animScript = g.AddComponent<StickmanAnimationController>();
        enemy.particlesE = g.AddComponent<ParticleEmitter>();
        enemy.deathSound = g.AddComponent<AudioSource>();
        // Only a StickmanAxe gets isWeaponThrower and a child Axe object.
        if (enemy is StickmanAxe)
        {
            enemy.isWeaponThrower = true;
            enemy.weaponObject = new GameObject("Axe");
            enemy.weaponObject.transform.parent = g.transform;
        }
        return enemy;
    }

    public static T shark<T>(string name) where T : BaseSharkScript
    {
        GameObject g = make(name);
        T shark = g.AddComponent<T>();
        shark.bodyCollider = g.AddComponent<BoxCollider>();
        shark.bodyCollider.size = new Vector3(3f, 3f, 6f);
        GameObject head = make("Head", "Untagged", g.transform);
        // The head is activated within its shark, so it is active whenever the shark is; the
        // Target child stays inactive.
        head.SetActive(true);
        shark.headCollider = head.AddComponent<BoxCollider>();
        shark.targetSprite = make("Target", "Untagged", g.transform);
        BossSharkScript boss = shark as BossSharkScript;
        // Jaw transforms are made only for the boss shark.
        if (boss != null)
        {
            boss.LowerJaw = new GameObject("LowerJaw").transform;
            boss.UpperJaw = new GameObject("UpperJaw").transform;
            boss.LowerJaw.parent = boss.UpperJaw.parent = g.transform;
        }
        Animation animation = g.AddComponent<Animation>();
        // Adds one clip per AnimState name, because SharkAnimScript.playAnimation fetches its clip
        // by the state's name.
        foreach (string clip in Enum.GetNames(typeof(SharkAnimScript.AnimState)))
            animation.AddClip(new AnimationClip { name = clip }, clip);
        // SharkAnimScript looks up the Animation in its Awake, and the movement script gets the
        // shark and animation that startMovement uses.
        shark.anim = g.AddComponent<SharkAnimScript>();
        shark.movement = g.AddComponent<SharkMovementScript>();
        shark.movement.shark = shark;
        shark.movement.anim = shark.anim;
        shark.healthScript = healthBar(g);
        shark.recycleDelay = 2f;
        shark.deathSound = g.AddComponent<AudioSource>();
        return shark;
    }

    // The level to play (0: the stored one) is stored after the boot object starts. The tutorial is a scene object of its own, not in this level: it is marked shown.
    public static Level Build(int levelNumber = 0, bool tutorialShown = true)
    {
        Level level = new Level();
        GameObject boot = make("GameState");
        boot.AddComponent<GameState>();
        boot.SetActive(true);
        // Zero or less keeps the stored level, and getLevelNumber gives 1 when none is stored.
        if (levelNumber > 0) PlayerPrefs.SetInt(PreferenceManager.LEVEL_NUMBER, levelNumber);
        if (tutorialShown) PreferenceManager.setGameTutorialShown();

        // Tagged Player because Methods.getPlayer finds the player by that tag.
        GameObject player = level.player = make("Player", "Player");
        PlayerScript playerScript = level.playerScript = player.AddComponent<PlayerScript>();
        playerScript.controlScript = player.AddComponent<PlayerControlScript>();
        player.SetActive(true);

        GameObject cameraObject = level.cameraObject = make("Main Camera", "MainCamera");
        cameraObject.transform.position = new Vector3(0f, 1.5f, 0f);
        // The Camera is added before MouseLook, whose Awake reads its field of view.
        cameraObject.AddComponent<Camera>();
        MouseLook mouseLook = level.mouseLook = cameraObject.AddComponent<MouseLook>();
        GameObject bullet = make("Bullet");
        BoxCollider bulletBox = bullet.AddComponent<BoxCollider>();
        bulletBox.isTrigger = true;
        // The box is longest along z, the direction the bullet flies.
        bulletBox.size = new Vector3(0.3f, 0.3f, 1.5f);
        mouseLook.bulletPrefab = bullet.AddComponent<Bullet>();
        mouseLook.bulletPrefab.explosionPrefab = explosion("P_Explosion");
        cameraObject.SetActive(true);

        // Tagged SpawnManager because HudScript.Start finds it by that tag to start spawning.
        GameObject spawner = level.spawner = make("SpawnManager", "SpawnManager");
        EnemySpawnManager spawnManager = level.spawnManager = spawner.AddComponent<EnemySpawnManager>();
        spawnManager.levelCompleteOrBossShowDelay = 2f;
        spawnManager.stickmanKnifePrefab = stickman<StickmanKnife>("StickmanKnife");
        spawnManager.stickmanAxePrefab = stickman<StickmanAxe>("StickmanAxe");
        spawnManager.stickmanPrefab = stickman<Stickman>("Stickman");
        spawnManager.stickmanCapKnfiePrefab = stickman<StickmanCapKnife>("StickmanCapKnife");
        spawnManager.stickmanCapAxePrefab = stickman<StickmanCapAxe>("StickmanCapAxe");
        spawnManager.stickmanCapPrefab = stickman<StickmanCap>("StickmanCap");
        spawnManager.stickmanBossBatPrefab = stickman<StickmanBossBat>("StickmanBossBat");
        spawnManager.stickmanBossAxePrefab = stickman<StickmanBossAxe>("StickmanBossAxe");
        spawnManager.bossSharkPrefab = shark<BossSharkScript>("BossShark");
        spawnManager.SpawnPointParent = new GameObject("SpawnPoints");
        for (int i = 0; i < 10; i++)
        {
            // Ten points 24° apart on a circle of radius 30 around +z. Point 0 is at -108°, about
            // (-28.5, 0, -9.3). Points 4 and 5 are at -12° and 12°, about (-6.2, 0, 29.3) and
            // (6.2, 0, 29.3). Point 9 is at 108°, about (28.5, 0, -9.3).
            float angle = (i * 24f - 108f) * Mathf.Deg2Rad;
            Transform point = new GameObject("SpawnPoint" + i).transform;
            point.position = new Vector3((float)Math.Sin(angle) * 30f, 0f, (float)Math.Cos(angle) * 30f);
            point.parent = spawnManager.SpawnPointParent.transform;
        }
        spawnManager.bossSpawnPoint = new GameObject("BossSpawnPoint").transform;
        // This point lies on the same circle at 0°, between points 4 and 5.
        spawnManager.bossSpawnPoint.position = new Vector3(0f, 0f, 30f);
        spawner.SetActive(true);

        // Tagged Hud so Constants.getHud can find it.
        GameObject hud = level.hud = make("Hud", "Hud");
        HudScript hudScript = level.hudScript = hud.AddComponent<HudScript>();
        hudScript.pausePanel = make("PausePanel", "Untagged", hud.transform);
        hudScript.newUnitPanel = make("NewUnitPanel", "Untagged", hud.transform);
        hudScript.newUnitLabel = hudScript.newUnitPanel.AddComponent<TextMesh>();
        hudScript.enemiesLabel = hud.AddComponent<TextMesh>();
        hud.SetActive(true);
        // The event is static, so each Level built adds its own handler, which sets only that
        // Level's flag.
        EnemySpawnManager.OnLevelCompleted += () => level.completed = true;
        return level;
    }

    // Steps frames as a player would play, until the level is completed, the player dies or time is up.
    public bool Play(float seconds)
    {
        // Times are real seconds since start. Both timers begin at 0, so the first press and the
        // first attack pass happen on the first frame that allows them.
        float end = Time.realtimeSinceStartup + seconds, nextPress = 0f, nextAttackEvent = 0f;
        while (!completed && !playerScript.isPlayerDead() && Time.realtimeSinceStartup < end)
        {
            // Picks the nearest object tagged enemy by straight distance; with none, nothing is
            // aimed at or pressed that frame.
            GameObject target = GameObject.FindGameObjectsWithTag("enemy")
                .OrderBy(e => Vector3.Distance(e.transform.position, player.transform.position)).FirstOrDefault();
            if (target != null)
            {
                // Aims at the middle of a stickman's two-unit collider.
                cameraObject.transform.LookAt(target.transform.position + new Vector3(0f, 1f, 0f));
                if (Time.realtimeSinceStartup >= nextPress)
                {
                    // Presses every half second; MouseLook starts firing on the first press, and
                    // later presses only raise its event.
                    cameraObject.SendMessage("onFireButton");
                    nextPress = Time.realtimeSinceStartup + 0.5f;
                }
            }
            // The attack animation's event: each attacking stickman strikes once a second.
            if (Time.realtimeSinceStartup >= nextAttackEvent)
            {
                foreach (GameObject e in GameObject.FindGameObjectsWithTag("enemy"))
                {
                    Animator animator = e.GetComponent<Animator>();
                    // Objects without an Animator, such as the sharks built here, are skipped,
                    // since their bites come from SharkMovementScript.
                    if (animator != null && animator.GetBool("isAttack")) e.SendMessage("setPlayerDemage");
                }
                nextAttackEvent = Time.realtimeSinceStartup + 1f;
            }
            // The checks above run once before each step.
            Engine.Step();
        }
        // False means the player died or the time ran out; Main tells these apart.
        return completed;
    }
}

static class Program
{
    static int Main(string[] args)
    {
        Engine.Reset();
        // An integer first argument picks the level; anything else makes int.Parse throw, and with
        // no argument the stored level is played.
        Level level = Level.Build(args.Length > 0 ? int.Parse(args[0]) : 0);
        Debug.Log("Playing level " + PreferenceManager.getLevelNumber());
        // Plays for at most 900 seconds of real time.
        bool completed = level.Play(900f);
        Debug.Log(completed ? "Level " + PreferenceManager.getLevelNumber() + " completed, kill bonus " + Constants.killBonus
            : level.playerScript.isPlayerDead() ? "The player died" : "Time is up");
        // Exits with 0 only when the level was completed and with 1 after a death or a timeout.
        return completed ? 0 : 1;
    }
}
