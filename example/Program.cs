// The start: does the engine's part for the gameplay level. It builds the objects the level's scene holds,
// then steps frames, aiming the camera at the nearest enemy and pressing the HUD's fire button as a player
// would, and delivers the attack animations' events, until the level is completed or the player dies.
// Usage: dotnet run --project example [level]
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static GameObject make(string name, string tag = "Untagged", Transform parent = null)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.SetActive(false);
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    static Explosion explosion(string name)
    {
        GameObject g = make(name);
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(2f, 2f, 2f);
        return g.AddComponent<Explosion>();
    }

    static HealthScript healthBar(GameObject g)
    {
        g.AddComponent<Renderer>();
        HealthScript bar = g.AddComponent<HealthScript>();
        bar.renderObject = g;
        bar.bgTexture = bar.barTexture = new Texture2D(1, 1);
        bar.enabled = false;
        return bar;
    }

    static T stickman<T>(string name) where T : EnemyScript
    {
        GameObject g = make(name);
        g.AddComponent<Rigidbody>();
        g.AddComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
        g.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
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
        return enemy;
    }

    static BossSharkScript bossShark()
    {
        GameObject g = make("BossShark");
        BossSharkScript boss = g.AddComponent<BossSharkScript>();
        boss.bodyCollider = g.AddComponent<BoxCollider>();
        boss.bodyCollider.size = new Vector3(3f, 3f, 6f);
        GameObject head = make("Head", "Untagged", g.transform);
        head.SetActive(true);
        boss.headCollider = head.AddComponent<BoxCollider>();
        boss.targetSprite = make("Target", "Untagged", g.transform);
        boss.LowerJaw = make("LowerJaw", "Untagged", g.transform).transform;
        boss.UpperJaw = make("UpperJaw", "Untagged", g.transform).transform;
        Animation animation = g.AddComponent<Animation>();
        foreach (string clip in Enum.GetNames(typeof(SharkAnimScript.AnimState)))
            animation.AddClip(new AnimationClip { name = clip }, clip);
        boss.anim = g.AddComponent<SharkAnimScript>();
        boss.movement = g.AddComponent<SharkMovementScript>();
        boss.movement.shark = boss;
        boss.movement.anim = boss.anim;
        boss.healthScript = healthBar(g);
        boss.recycleDelay = 2f;
        boss.deathSound = g.AddComponent<AudioSource>();
        return boss;
    }

    static int Main(string[] args)
    {
        Engine.Reset();

        GameObject boot = make("GameState");
        boot.AddComponent<GameState>();
        boot.SetActive(true);
        // The boot object's Awake erases every preference: the level to play is stored after it.
        if (args.Length > 0) PlayerPrefs.SetInt(PreferenceManager.LEVEL_NUMBER, int.Parse(args[0]));
        // The tutorial is a scene object of its own, not in this level: mark it as shown.
        PreferenceManager.setGameTutorialShown();
        Debug.Log("Playing level " + PreferenceManager.getLevelNumber());

        GameObject player = make("Player", "Player");
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        playerScript.controlScript = player.AddComponent<PlayerControlScript>();
        player.SetActive(true);

        GameObject cameraObject = make("Main Camera", "MainCamera");
        cameraObject.transform.position = new Vector3(0f, 1.5f, 0f);
        cameraObject.AddComponent<Camera>();
        MouseLook mouseLook = cameraObject.AddComponent<MouseLook>();
        GameObject bullet = make("Bullet");
        BoxCollider bulletBox = bullet.AddComponent<BoxCollider>();
        bulletBox.isTrigger = true;
        bulletBox.size = new Vector3(0.3f, 0.3f, 1.5f);
        mouseLook.bulletPrefab = bullet.AddComponent<Bullet>();
        mouseLook.bulletPrefab.explosionPrefab = explosion("P_Explosion");
        cameraObject.SetActive(true);

        GameObject spawner = make("SpawnManager", "SpawnManager");
        EnemySpawnManager spawnManager = spawner.AddComponent<EnemySpawnManager>();
        spawnManager.levelCompleteOrBossShowDelay = 2f;
        spawnManager.stickmanKnifePrefab = stickman<StickmanKnife>("StickmanKnife");
        spawnManager.stickmanAxePrefab = stickman<StickmanAxe>("StickmanAxe");
        spawnManager.stickmanPrefab = stickman<Stickman>("Stickman");
        spawnManager.stickmanCapKnfiePrefab = stickman<StickmanCapKnife>("StickmanCapKnife");
        spawnManager.stickmanCapAxePrefab = stickman<StickmanCapAxe>("StickmanCapAxe");
        spawnManager.stickmanCapPrefab = stickman<StickmanCap>("StickmanCap");
        spawnManager.stickmanBossBatPrefab = stickman<StickmanBossBat>("StickmanBossBat");
        spawnManager.stickmanBossAxePrefab = stickman<StickmanBossAxe>("StickmanBossAxe");
        spawnManager.bossSharkPrefab = bossShark();
        spawnManager.SpawnPointParent = new GameObject("SpawnPoints");
        for (int i = 0; i < 10; i++)
        {
            float angle = (i * 24f - 108f) * Mathf.Deg2Rad;
            new GameObject("SpawnPoint" + i).transform.parent = spawnManager.SpawnPointParent.transform;
            spawnManager.SpawnPointParent.transform.Cast<Transform>().Last().position = new Vector3((float)Math.Sin(angle) * 30f, 0f, (float)Math.Cos(angle) * 30f);
        }
        spawnManager.bossSpawnPoint = new GameObject("BossSpawnPoint").transform;
        spawnManager.bossSpawnPoint.position = new Vector3(0f, 0f, 30f);
        spawner.SetActive(true);

        GameObject hud = make("Hud", "Hud");
        HudScript hudScript = hud.AddComponent<HudScript>();
        hudScript.pausePanel = make("PausePanel", "Untagged", hud.transform);
        hudScript.newUnitPanel = make("NewUnitPanel", "Untagged", hud.transform);
        hudScript.newUnitLabel = hudScript.newUnitPanel.AddComponent<TextMesh>();
        hudScript.enemiesLabel = hud.AddComponent<TextMesh>();
        hud.SetActive(true);

        bool completed = false;
        EnemySpawnManager.OnLevelCompleted += () => completed = true;

        float nextPress = 0f, nextAttackEvent = 0f;
        while (!completed && !playerScript.isPlayerDead() && Time.realtimeSinceStartup < 900f)
        {
            GameObject target = GameObject.FindGameObjectsWithTag("enemy")
                .OrderBy(e => Vector3.Distance(e.transform.position, player.transform.position)).FirstOrDefault();
            if (target != null)
            {
                cameraObject.transform.LookAt(target.transform.position + new Vector3(0f, 1f, 0f));
                if (Time.realtimeSinceStartup >= nextPress)
                {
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
                    if (animator != null && animator.GetBool("isAttack")) e.SendMessage("setPlayerDemage");
                }
                nextAttackEvent = Time.realtimeSinceStartup + 1f;
            }
            Engine.Step();
        }
        Debug.Log(completed ? "Level " + PreferenceManager.getLevelNumber() + " completed, kill bonus " + Constants.killBonus
            : playerScript.isPlayerDead() ? "The player died" : "Time is up");
        return completed ? 0 : 1;
    }
}
