// The play scenes built in code: Level1..Level6 (one layout), SniperHorde (wave mode) and Tutorial.
// The player stands at the origin facing +z; enemies and targets stand ahead of it, pickups beside it.
using System;
using System.Collections.Generic;
using OffScreenStuff;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Level1..Level6: combat, pickups, the death zone and the components of job 18.</summary>
    static void BuildLevel()
    {
        string scene = SceneManagement.Name;

        // Made first so its Start changes the authored values before the enemies and pickups read them.
        LevelBalanceManager balance = Make("LevelBalanceManager").AddComponent<LevelBalanceManager>();
        LevelAnalytics analytics = Make("LevelAnalytics").AddComponent<LevelAnalytics>();
        Set(analytics, "levelName", scene);
        Set(analytics, "levelNumber", SceneManagement.LevelIndex);
        Make("PointSystemManager").AddComponent<PointSystemManager>();
        Make("ResultScreenController").AddComponent<ResultScreenController>();
        OffScreenIndicator indicator = Make("OffScreenIndicator").AddComponent<OffScreenIndicator>();
        Make("killstreak").AddComponent<killstreak>();

        PlayerWeapons weapons = LvPlayer();
        LvWeapon(Make("Unarmed", weapons.transform, false), WeaponID.Unarmed, true);
        LvWeapon(Make("Pistol", weapons.transform), WeaponID.Pistol, true);

        // Two enemies within follow range walk up to attack range and fire; the third waits further off.
        GameObject enemies = Make("Enemies");
        enemies.AddComponent<EnemyManager>();
        enemies.AddComponent<EnemyCounter>();
        foreach (KeyValuePair<string, Vector3> spot in new Dictionary<string, Vector3> {
            { "Enemy1", new Vector3(0f, 0f, 18f) }, { "Enemy2", new Vector3(-6f, 0f, 18f) }, { "Enemy3", new Vector3(0f, 0f, 30f) } })
        {
            GameObject go = Make(spot.Key, enemies.transform);
            go.transform.position = spot.Value;
            LvEnemy(go, 40f, 10f, true).OffScreenScript = indicator;
        }
        // The far one is an archer: its shots are arrows.
        enemies.transform.Find("Enemy3").GetComponent<EnemyWeapon>().arrow = LvPrefab("Arrow", p => p.AddComponent<ArrowProjectile>());

        Transform ammo = Make("Ammo Pickups").transform;
        LvAmmoPickup(LvTrigger("Ammo Pickup Pistol", ammo, new Vector3(3f, 0f, 0f)), WeaponID.Pistol, 12);
        LvAmmoPickup(LvTrigger("Ammo Pickup Sniper", ammo, new Vector3(3f, 0f, 3f)), WeaponID.Sniper, 5);

        Transform health = Make("Health Pickups").transform;
        LvTrigger("Health Pack", health, new Vector3(-3f, 0f, 0f)).AddComponent<HealthPickup>().healthToAdd = 25f;

        LvWeaponPickup(LvTrigger("Weapon Pickup Sniper", null, new Vector3(-3f, 0f, 3f)), WeaponID.Sniper);
        LvWeaponPickupC17(LvTrigger("Weapon Pickup C17 Shotgun", null, new Vector3(6f, 0f, 0f)), WeaponID.Shotgun);
        GameObject spawn = Make("Weapon Spawn");
        spawn.transform.position = new Vector3(6f, 0f, 3f);
        spawn.AddComponent<WeaponSpawn>().gunPrefab = LvPrefab("Rifle Pickup", p => LvWeaponPickupC17(LvTriggerOn(p), WeaponID.Rifle));

        GameObject gold = LvTrigger("Gold Pickup", null, new Vector3(0f, 0f, -3f));
        gold.AddComponent<MeshRenderer>();
        gold.AddComponent<AudioSource>();
        _GoldPickup goldPickup = gold.AddComponent<_GoldPickup>();
        goldPickup.GoldSound = new AudioClip("gold_pickup", 0.5f);
        goldPickup.GoldValue = 5;

        GameObject apple = Make("Apple");
        apple.layer = 9;
        apple.transform.position = new Vector3(-3f, 0f, -3f);
        apple.AddComponent<Collider>().radius = 0.2f;
        apple.AddComponent<Rigidbody>().useGravity = false;
        apple.AddComponent<AudioSource>().clip = new AudioClip("apple_pop", 0.3f);
        apple.AddComponent<AppleFall>();

        GameObject death = LvTrigger("Death", null, new Vector3(0f, -10f, 0f));
        death.GetComponent<Collider>().radius = 3f;
        death.AddComponent<Death>();

        LvShowcase();

        balance.FindParents();
    }

    /// <summary>Job 18's components, each on one object behind the player.</summary>
    static void LvShowcase()
    {
        GameObject spin = Make("Spin");
        spin.transform.position = new Vector3(-10f, 0f, -10f);
        spin.AddComponent<Spin>().speed = 90f;

        SineScaler scaler = LvUI("SineScaler").AddComponent<SineScaler>();
        scaler.rate = 2f;
        scaler.midScale = 1f;
        scaler.ratio = 1.5f;

        GameObject muzzle = Make("MuzzleFX");
        muzzle.transform.position = new Vector3(-12f, 1f, -10f);
        muzzle.AddComponent<MuzzleFX>();

        GameObject shell = Make("AddForceRBody");
        shell.transform.position = new Vector3(-14f, 1f, -10f);
        shell.AddComponent<Rigidbody>().useGravity = false;
        AddForceRBody thrower = shell.AddComponent<AddForceRBody>();
        thrower.thrustback = 100f;
        thrower.thrustup = 50f;

        Label("timedDeactivate", null, "Go!").gameObject.AddComponent<timedDeactivate>().time = 5;

        GameObject sign = Make("LookAtPlayer");
        sign.transform.position = new Vector3(-16f, 0f, -10f);
        LookAtPlayer look = sign.AddComponent<LookAtPlayer>();
        Set(look, "neutral_Y", true);
        Set(look, "damping", 2f);

        GameObject glass = Make("ZbufferFix");
        glass.transform.position = new Vector3(-18f, 0f, -10f);
        Material[] materials = new Material[13];
        for (int i = 0; i < materials.Length; i++)
            materials[i] = new Material { name = "material" + i };
        glass.AddComponent<MeshRenderer>().materials = materials;
        glass.AddComponent<ZbufferFix>();

        GameObject scope = Make("deactivateLens");
        scope.AddComponent<deactivateLens>().Lens = Make("Lens", scope.transform);

        // The banner rests low on the screen; holding zoom moves it up and shrinks it.
        GameObject banner = LvUI("Banner");
        banner.transform.localPosition = new Vector3(0f, -400f, 0f);
        BannerController bannerController = banner.AddComponent<BannerController>();
        Set(bannerController, "banner", (RectTransform)banner.transform);
        Set(bannerController, "zoomScale", new Vector3(0.5f, 0.5f, 1f));
        Set(bannerController, "zoomPosition", new Vector3(0f, 300f, 0f));

        // A detection cell (7-character prefix + index) under the bot's grid.
        GameObject bot = Make("AIPlayer");
        bot.transform.position = new Vector3(20f, 0f, -20f);
        bot.AddComponent<AIPlayer>().detectionArray = new GameObject[1];
        LvTrigger("GridObj0", Make("Grid", bot.transform).transform, new Vector3(20f, 0f, -20f)).AddComponent<GridObjectController>();

        Make("UIMovementTouch").AddComponent<UIMovementTouch>();
        Make("HideJoystick").AddComponent<HideJoystick>();
    }

    /// <summary>Wave mode: ten short waves walking from the spawn points to the goal in front of the player.</summary>
    static void BuildSniperHorde()
    {
        Make("PointSystemManager").AddComponent<PointSystemManager>();
        GameObject result = Make("ResultScreenController");
        result.AddComponent<ResultScreenController>();
        LevelAnalytics analytics = Make("LevelAnalytics").AddComponent<LevelAnalytics>();
        Set(analytics, "levelName", "SniperHorde");
        Set(analytics, "levelNumber", 7);
        Make("OffScreenIndicator").AddComponent<OffScreenIndicator>();
        Make("killstreak").AddComponent<killstreak>();
        LvInformation("7");
        Set(Make("HideJoystick").AddComponent<HideJoystick>(), "hideJoystick", true);

        PlayerWeapons weapons = LvPlayer();
        LvWeapon(Make("Unarmed", weapons.transform, false), WeaponID.Unarmed, true);
        Weapon sniper = LvWeapon(Make("Sniper", weapons.transform), WeaponID.Sniper, true);
        sniper.ammo = sniper.maxAmmo;

        GameObject fullText = Label("ammo_full_text", null, "Ammo full", false).gameObject;
        AmmoPickupC17 ammo = LvAmmoPickup(LvTrigger("Ammo Pickup Sniper", null, new Vector3(3f, 0f, 0f)), WeaponID.Sniper, 5);
        ammo.fullText = fullText;
        ammo.time = 2;

        GameObject manager = Make("EnemyManager");
        manager.AddComponent<EnemyManager>();

        GameObject goal = LvTrigger("EnemyGoal", null, new Vector3(0f, 0f, 8f));
        goal.GetComponent<Collider>().radius = 2f;
        goal.AddComponent<EnemyGoalController>().damageMultiplier = 1f;

        GameObject panel = Make("horde_wave_panel");
        panel.AddComponent<Animator>();
        Text waveNumber = Label("wave_number_text", panel.transform, "1");
        Text waveTimer = Label("wave_timer_text", panel.transform, "3");
        Text endWave = Label("end_wave_text", panel.transform);
        Text counter = Label("enemy_counter_text", null, "0");
        GameObject radar = Make("radar_panel");

        Transform[] spawnPoints = new Transform[3];
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            spawnPoints[i] = Make("SpawnPoint" + (i + 1)).transform;
            spawnPoints[i].position = new Vector3(-5f + 5f * i, 0f, 40f);
        }
        Transform[] objectPoints = new Transform[2];
        for (int i = 0; i < objectPoints.Length; i++)
        {
            objectPoints[i] = Make("ObjectSpawnPoint" + (i + 1)).transform;
            objectPoints[i].position = new Vector3(-8f + 6f * i, 0f, 5f);
        }

        GameObject soldier = LvPrefab("Soldier", p => LvHordeEnemy(p, 40f));
        GameObject heavy = LvPrefab("Heavy Soldier", p => LvHordeEnemy(p, 80f));

        ABTest_HordeModeManager horde = Make("HordeModeManager").AddComponent<ABTest_HordeModeManager>();
        Set(horde, "hordePanel", panel);
        Set(horde, "enemyManagerObject", manager);
        Set(horde, "radarPanel", radar);
        Set(horde, "uiResultScreen", result);
        Set(horde, "enemyCounterTxt", counter);
        Set(horde, "waveNumberTxt", waveNumber);
        Set(horde, "endWaveTxt", endWave);
        Set(horde, "waveTimerTxt", waveTimer);
        Set(horde, "spawnPoints", spawnPoints);
        Set(horde, "wavesSpawnRate", new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f });
        Set(horde, "wavesNumberOfTotalEnemies", new int[] { 1, 1, 2, 1, 2, 1, 2, 1, 2, 2 });
        Set(horde, "timeToWaitBetweenWaves", 2f);
        Set(horde, "objectsSpawnPoints", objectPoints);
        Set(horde, "objectSpawnRate", 5f);
        Set(horde, "healthPack", LvPrefab("Health Pack", p => LvTriggerOn(p).AddComponent<HealthPickup>().healthToAdd = 25f));
        Set(horde, "weaponsList", new GameObject[] {
            LvPrefab("Rifle Pickup", p => LvWeaponPickupC17(LvTriggerOn(p), WeaponID.Rifle)),
            LvPrefab("Shotgun Pickup", p => LvWeaponPickupC17(LvTriggerOn(p), WeaponID.Shotgun)) });
        for (int wave = 1; wave <= 10; wave++)
            Set(horde, "wave" + wave + "Enemies", wave <= 5 ? new[] { soldier } : new[] { soldier, heavy });
    }

    /// <summary>Tutorial: look, move, pick up the gun, shoot the two targets.</summary>
    static void BuildTutorial()
    {
        TutorialManager tutorial = Make("TutorialManager").AddComponent<TutorialManager>();

        PlayerWeapons weapons = LvPlayer();
        LvWeapon(Make("Unarmed", weapons.transform), WeaponID.Unarmed, true);

        GameObject canvas = Make("TutorialCanvas");
        TextOrImageFader lookText = Label("LookTutorial", canvas.transform, "Swipe to look around").gameObject.AddComponent<TextOrImageFader>();
        TextOrImageFader moveText = Label("MovementTutorial", canvas.transform, "Use the joystick to walk", false).gameObject.AddComponent<TextOrImageFader>();
        GameObject grabText = Label("GrabWeaponTutorial", canvas.transform, "Walk to the gun to pick it up", false).gameObject;
        GameObject shootText = Label("ShootTutorial", canvas.transform, "Tap fire to shoot the targets", false).gameObject;
        GameObject end = LvUI("EndTutorial", canvas.transform, false);
        end.AddComponent<Button>().onClick.AddPersistentListener(tutorial, "FinishedTutorial");

        GameObject props = Make("TutorialProps", null, false);

        GameObject gun = LvTrigger("Tutorial Gun Pistol", null, new Vector3(0f, 0f, 7f));
        LvWeaponPickup(gun, WeaponID.Pistol);

        // Passive targets in a line ahead: the nearer one falls first, then the shot reaches the other.
        Transform targets = Make("Targets").transform;
        GameObject target1 = Make("Target1", targets);
        target1.transform.position = new Vector3(0f, 0f, 12f);
        GameObject target2 = Make("Target2", targets);
        target2.transform.position = new Vector3(0f, 0f, 15f);
        LvEnemy(target1, 20f, 0f, false);
        LvEnemy(target2, 20f, 0f, false);

        GameObject arrow = Make("TutorialArrow");
        arrow.transform.position = new Vector3(0f, 3f, 7f);
        arrow.AddComponent<TutorialArrow>().ObjectsToPointAt = new[] { gun.transform, target1.transform, target2.transform };

        UIInformationManager information = LvInformation("0");
        information.SkipTutorialButton.AddComponent<Button>().onClick.AddPersistentListener(tutorial, "Skip");

        tutorial.OriginalDeactivate = new[] { props };
        tutorial.enemies = new[] { target1.GetComponent<Stats>(), target2.GetComponent<Stats>() };
        tutorial.TutorialCanvas = canvas;
        tutorial.TutorialGun = gun;
        tutorial.LookTutorial = lookText;
        tutorial.MovementTutorial = moveText;
        tutorial.GrabWeaponTutorial = new[] { grabText };
        tutorial.ShootTutorial = new[] { shootText };
        tutorial.EndTutorialObj = end.GetComponent<Image>();
    }

    // ---- level helpers ----

    static readonly Dictionary<string, GameObject> lvPrefabs = new Dictionary<string, GameObject>();

    /// <summary>A prefab (asset) made once and kept, as assets are; made again after EngineHost.Reset.</summary>
    static GameObject LvPrefab(string name, Action<GameObject> fill)
    {
        GameObject prefab;
        if (!lvPrefabs.TryGetValue(name, out prefab) || !prefab)
        {
            prefab = EngineHost.Prefab(name);
            fill(prefab);
            lvPrefabs[name] = prefab;
        }
        return prefab;
    }

    /// <summary>A UI object (RectTransform) with an Image.</summary>
    static GameObject LvUI(string name, Transform parent = null, bool active = true)
    {
        GameObject go = Make(name, parent, active);
        go.AddComponent<Image>();
        return go;
    }

    static GameObject LvTriggerOn(GameObject go)
    {
        go.AddComponent<Collider>().isTrigger = true;
        return go;
    }

    /// <summary>An object with a trigger sphere at a world position.</summary>
    static GameObject LvTrigger(string name, Transform parent, Vector3 position)
    {
        GameObject go = Make(name, parent);
        go.transform.position = position;
        return LvTriggerOn(go);
    }

    /// <summary>
    /// "FPS Player" at the origin facing +z, its camera inside its sphere (so its own shots leave it) and
    /// the weapons under the camera. Returns the PlayerWeapons for the weapon children.
    /// </summary>
    static PlayerWeapons LvPlayer()
    {
        GameObject player = Make("FPS Player");
        player.tag = "Player";
        player.layer = 11;
        player.AddComponent<Collider>();
        player.AddComponent<FPSPlayer>();
        player.AddComponent<FPSRigidBodyWalker>();
        player.AddComponent<InputControl>();

        GameObject view = Make("Main Camera", player.transform);
        view.tag = "MainCamera";
        view.transform.localPosition = new Vector3(0f, 0.4f, 0f);
        view.AddComponent<Camera>();
        view.AddComponent<CameraKick>().playerObj = player;

        PlayerWeapons weapons = Make("Weapons", view.transform).AddComponent<PlayerWeapons>();
        PlayerWeaponSettings settings = new PlayerWeaponSettings { name = "PlayerWeaponSettings" };
        List<Weapon> set = new List<Weapon>();
        foreach (WeaponID id in new[] { WeaponID.Pistol, WeaponID.Shotgun, WeaponID.Rifle, WeaponID.Sniper })
            set.Add(LvPrefab(id.ToString(), p => LvWeapon(p, id, false)).GetComponent<Weapon>());
        Set(settings, "weapons", set.ToArray());
        Set(settings, "unlockables", new[] { WeaponID.Shotgun, WeaponID.Rifle, WeaponID.Sniper });
        weapons.settings = settings;
        return weapons;
    }

    static Weapon LvWeapon(GameObject go, WeaponID id, bool unlocked)
    {
        Weapon weapon = go.AddComponent<Weapon>();
        weapon.id = id;
        weapon.unlocked = unlocked;
        switch (id)
        {
            case WeaponID.Unarmed:
                weapon.droppable = false;
                weapon.addsToTotalWeaps = false;
                weapon.damage = 0f;
                break;
            case WeaponID.Pistol:
                // The sidearm is unique: it is never dropped and leaves both slots of the weapon limit free.
                weapon.droppable = false;
                weapon.addsToTotalWeaps = false;
                LvGun(weapon, 12, 24, 48, 25f, 100f);
                break;
            case WeaponID.Shotgun:
                LvGun(weapon, 6, 12, 24, 40f, 30f);
                break;
            case WeaponID.Rifle:
                LvGun(weapon, 30, 60, 120, 20f, 150f);
                break;
            case WeaponID.Sniper:
                LvGun(weapon, 5, 15, 30, 60f, 300f);
                break;
        }
        return weapon;
    }

    static void LvGun(Weapon weapon, int bulletsPerClip, int ammo, int maxAmmo, float damage, float range)
    {
        weapon.bulletsPerClip = bulletsPerClip;
        weapon.ammo = ammo;
        weapon.maxAmmo = maxAmmo;
        weapon.damage = damage;
        weapon.range = range;
    }

    static AmmoPickupC17 LvAmmoPickup(GameObject go, WeaponID id, int ammoToAdd)
    {
        AmmoPickupC17 pickup = go.AddComponent<AmmoPickupC17>();
        pickup.weaponID = id;
        pickup.ammoToAdd = ammoToAdd;
        pickup.pickupSound = new AudioClip("ammo_pickup", 0.5f);
        pickup.fullSound = new AudioClip("ammo_full", 0.5f);
        return pickup;
    }

    static void LvWeaponPickup(GameObject go, WeaponID id)
    {
        WeaponPickup pickup = go.AddComponent<WeaponPickup>();
        pickup.weaponID = id;
        pickup.pickupSound = new AudioClip("weapon_pickup", 0.5f);
        pickup.fullSound = new AudioClip("ammo_full", 0.5f);
    }

    static void LvWeaponPickupC17(GameObject go, WeaponID id)
    {
        WeaponPickupC17 pickup = go.AddComponent<WeaponPickupC17>();
        pickup.weaponID = id;
        pickup.pickupSound = new AudioClip("weapon_pickup", 0.5f);
        pickup.fullSound = new AudioClip("ammo_full", 0.5f);
    }

    /// <summary>
    /// An enemy on this object: tag Enemy, layer 13, body sphere, Stats whose onNoMoreHealth calls Enemy.Die,
    /// the "DamageCanvas" child and a head sphere at eye height. Armed ones walk and shoot (one shot per burst,
    /// a burst every 4 s); the unarmed ones stand still as targets.
    /// </summary>
    static Enemy LvEnemy(GameObject go, float maxHealth, float damage, bool armed)
    {
        go.tag = "Enemy";
        go.layer = 13;
        go.AddComponent<Collider>();
        Enemy enemy = go.AddComponent<Enemy>();
        if (armed)
        {
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<EnemyStateMachine>();
            EnemyWeapon weapon = go.AddComponent<EnemyWeapon>();
            weapon.damage = damage;
            weapon.fireRate = 4f;
            weapon.burstShots = 1;
            weapon.randomShots = 1;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = new AudioClip("enemy_shot", 0.3f);
            weapon.audio.source = source;
            GameObject flash = Make("MuzzleFlash", go.transform);
            flash.transform.localPosition = new Vector3(0f, 1.4f, 0.6f);
            weapon.muzzleFlash = flash.AddComponent<MeshRenderer>();
            weapon.particleEmitter = Make("ImpactParticles", go.transform);
        }
        go.AddComponent<CharacterDamage>();

        Stats stats = go.AddComponent<Stats>();
        stats.maxHealth = maxHealth;
        stats.CBTprefab = LvPrefab("CBT", p => p.AddComponent<Text>());
        UnityEvent noMoreHealth = new UnityEvent();
        noMoreHealth.AddPersistentListener(enemy, "Die");
        Set(stats, "events", new Stats.Events { onDamageTaken = new UnityEvent(), onNoMoreHealth = noMoreHealth });
        Make("DamageCanvas", go.transform);

        GameObject head = Make("Head", go.transform);
        head.layer = 13;
        head.transform.localPosition = new Vector3(0f, enemy.eyeHeight, 0f);
        head.AddComponent<Collider>().radius = 0.3f;
        stats.hShot = head.AddComponent<HeadShot>();
        return enemy;
    }

    /// <summary>A wave enemy prefab: sent to the goal by assignEnemy; its weapon's damage is what the goal deals.</summary>
    static void LvHordeEnemy(GameObject prefab, float maxHealth)
    {
        LvEnemy(prefab, maxHealth, 5f, true);
        prefab.AddComponent<assignEnemy>();
    }

    /// <summary>The HUD information panel of the scene: level and enemy labels (each under a panel) and the skip button.</summary>
    static UIInformationManager LvInformation(string level)
    {
        GameObject panel = Make("UIInformationManager");
        UIInformationManager information = panel.AddComponent<UIInformationManager>();
        information.m_LevelText = Label("m_LevelText", Make("LevelPanel", panel.transform).transform, level);
        information.m_EnemyText = Label("m_EnemyText", Make("EnemyPanel", panel.transform).transform, "0");
        information.SkipTutorialButton = LvUI("SkipTutorialButton", panel.transform, false);
        return information;
    }
}
