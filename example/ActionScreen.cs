using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The action screen: the camera with its walls, the floor, the player, rivals and coins from the
/// pools, the row of coins, the HUD, the pause menu and the salary summary. World units: the
/// camera shows about 5.6 x 10, the floor's top is at y = -4.
/// </summary>
public static class ActionScreen
{
    private const float WallX = 3.06f;

    public static void Build(GameObject p_root)
    {
        Transform root = p_root.transform;
        GameObject level = World("Level", root, Vector2.zero);

        GameObject cameraObject = World("Main Camera", root, Vector2.zero);
        cameraObject.tag = "MainCamera";
        cameraObject.transform.localPosition = new Vector3(0f, 0f, -10f);
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<CameraResizer>();
        ActionSceneLauncher launcher = cameraObject.AddComponent<ActionSceneLauncher>();
        Box(cameraObject, new Vector2(0.5f, 20f), new Vector2(-WallX, 0f));
        Box(cameraObject, new Vector2(0.5f, 20f), new Vector2(WallX, 0f));

        GameObject floor = World("Floor", root, new Vector2(0f, -4.5f));
        floor.tag = "Floor";
        Box(floor, new Vector2(20f, 1f), Vector2.zero);

        EnemySpawner spawner = World("EnemySpawner", root, Vector2.zero, false).AddComponent<EnemySpawner>();
        spawner.spawnPosition = World("SpawnPoint", spawner.transform, new Vector2(-2f, 3f)).transform;

        PoolingService pooling = World("PoolingService", root, Vector2.zero).AddComponent<PoolingService>();
        Kit.Set(pooling, "EnemyPrefab", EngineHost.Prefab("Enemy", BuildEnemy).GetComponent<EnemyController>());
        Kit.Set(pooling, "CoinPrefab", EngineHost.Prefab("Coin", p_coin => BuildCoin(p_coin)).GetComponent<Coin>());

        GameObject coinRow = World("CoinRow", root, Vector2.zero, false);
        Coin[] rowCoins = new Coin[9];
        for (int i = 0; i < rowCoins.Length; i++)
        {
            rowCoins[i] = BuildCoin(World("RowCoin" + (i + 1), coinRow.transform, new Vector2(-2.4f + i * 0.6f, -2.4f)));
        }
        Kit.Set(coinRow.AddComponent<CoinManager>(), "spawnLocations", rowCoins);

        SpecialCoinSpawner specialCoins = World("SpecialCoinSpawner", root, Vector2.zero, false).AddComponent<SpecialCoinSpawner>();
        specialCoins.spawnValues = new Vector2(2.3f, 5f);

        Transform hud = Kit.Node("HUD", root).transform;
        hud.gameObject.AddComponent<RatioScaler>();
        Animator background = Kit.Panel("Background", hud);
        GameObject decor = Kit.Node("Decor", background.transform, false);
        ActivateGameObject activate = hud.gameObject.AddComponent<ActivateGameObject>();
        activate.m_activeMode = ActivationMode.OnStart;
        activate.m_activeType = ActivationType.Activate;
        activate.m_gameObjectsToActivate = new System.Collections.Generic.List<GameObject> { decor };
        TextMeshProUGUI coins = Kit.Text("Coins", hud, "0");
        coins.gameObject.AddComponent<Animator>();

        PlayerController player = BuildPlayer(root, level, launcher, spawner, coins);

        launcher.fadeColor = Color.black;
        launcher.gameObjectsToActive = new[] { player.gameObject, spawner.gameObject, coinRow, specialCoins.gameObject };
        launcher.Days = Kit.Text("Days", hud);
        launcher.Age = Kit.Text("Age", hud);
        launcher.Background = background;
        launcher.play = Kit.Sprite("Graphics/UI/play");
        launcher.pause = Kit.Sprite("Graphics/UI/pause");
        launcher.PlayerController = player;
        launcher.m_enemySpawner = spawner;
        launcher.m_lastDayOfyourLife = "Action/LastDayOfYourLife";
        launcher.m_yearsOld = "Action/YearsOld";

        Kit.Button("SkipDay", hud, player.OnClicSkipDay);
        GameObject pauseMenu = BuildPauseMenu(hud, launcher, player);
        Kit.Button("Pause", hud, () =>
        {
            launcher.PauseGame();
            pauseMenu.SetActive(true);
        });
        launcher.m_SalarySummaryPanel = BuildSalarySummary(hud, launcher);
        launcher.fadePanel = Kit.Node<Image>("FadePanel", hud, false);
        launcher.fadePanel.color = Color.black;
    }

    private static GameObject World(string p_name, Transform p_parent, Vector2 p_position, bool p_active = true)
    {
        GameObject go = new GameObject(p_name);
        go.transform.SetParent(p_parent, false);
        go.transform.localPosition = p_position;
        go.SetActive(p_active);
        return go;
    }

    private static BoxCollider2D Box(GameObject p_go, Vector2 p_size, Vector2 p_offset, bool p_trigger = false)
    {
        BoxCollider2D box = p_go.AddComponent<BoxCollider2D>();
        box.size = p_size;
        box.offset = p_offset;
        box.isTrigger = p_trigger;
        return box;
    }

    private static GameObject ParticlesPrefab(string p_name)
    {
        return EngineHost.Prefab(p_name, p_root => p_root.AddComponent<ParticleSystem>());
    }

    private static Coin BuildCoin(GameObject p_go)
    {
        p_go.tag = "CollectableObject";
        p_go.AddComponent<SpriteRenderer>();
        p_go.AddComponent<Animator>();
        p_go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box(p_go, new Vector2(0.5f, 0.5f), Vector2.zero, true);
        return p_go.AddComponent<Coin>();
    }

    private static void BuildEnemy(GameObject p_enemy)
    {
        p_enemy.tag = "Enemy";
        p_enemy.layer = LayerMask.NameToLayer("Enemy");
        Rigidbody2D body = p_enemy.AddComponent<Rigidbody2D>();
        body.gravityScale = 2.5f;
        EnemyController enemy = p_enemy.AddComponent<EnemyController>();
        Kit.Set(enemy, "m_animator", p_enemy.AddComponent<Animator>());
        Kit.Set(enemy, "m_rigidBody", body);
        Kit.Set(enemy, "m_spriteRenderer", p_enemy.AddComponent<SpriteRenderer>());
        Kit.Set(enemy, "m_boxColliders", new[] { Box(p_enemy, new Vector2(0.6f, 1f), Vector2.zero) });
        Kit.Set(enemy, "aliveColor", Color.white);
        Kit.Set(enemy, "deadColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
        foreach (string particles in new[] { "stolenCoinParticles", "normalCoinParticles", "bigCoinParticles", "specialCoinParticles" })
        {
            Kit.Set(enemy, particles, ParticlesPrefab(particles).GetComponent<ParticleSystem>());
        }
        foreach (string sprite in new[] { "CoinInWalletSprite", "NormalHatSprite", "BigHatSprite", "MonocleSprite" })
        {
            GameObject part = World(sprite, p_enemy.transform, new Vector2(0f, 0.5f), false);
            part.AddComponent<SpriteRenderer>();
            Kit.Set(enemy, sprite, part);
        }
    }

    private static PlayerController BuildPlayer(Transform p_root, GameObject p_level, ActionSceneLauncher p_launcher, EnemySpawner p_spawner, TextMeshProUGUI p_coins)
    {
        GameObject go = World("Player", p_root, new Vector2(0f, -3.5f), false);
        go.tag = "Player";
        go.layer = LayerMask.NameToLayer("Player");
        PlayerController player = go.AddComponent<PlayerController>();
        player.m_rigidBody = go.AddComponent<Rigidbody2D>();
        player.m_rigidBody.gravityScale = GameManager.PlayerStats.baseGravity;
        Box(go, new Vector2(0.6f, 1f), Vector2.zero);
        player.m_animator = go.AddComponent<Animator>();
        player.m_audioSource = go.AddComponent<AudioSource>();
        PlayerSound sound = World("Sounds", go.transform, Vector2.zero).AddComponent<PlayerSound>();
        sound.Coin1 = sound.gameObject.AddComponent<AudioSource>();
        sound.Coin2 = sound.gameObject.AddComponent<AudioSource>();
        sound.Coin3 = sound.gameObject.AddComponent<AudioSource>();
        sound.KillEnemy = sound.gameObject.AddComponent<AudioSource>();
        sound.CoinEnemy = sound.gameObject.AddComponent<AudioSource>();
        sound.Jump = sound.gameObject.AddComponent<AudioSource>();
        player.m_playerSound = sound;
        player.m_enemySpawner = p_spawner;
        player.m_actionSceneLauncher = p_launcher;
        player.TwoButtonVisual = World("TwoButtonVisual", go.transform, Vector2.zero);
        player.Jetpack = World("Jetpack", go.transform, Vector2.zero, false);
        player.Transhumanism = World("Transhumanism", go.transform, Vector2.zero, false);
        player.ExtraJump = World("ExtraJump", go.transform, Vector2.zero, false);
        player.level = p_level;
        player.ScoreAnimation = EngineHost.Prefab("ScoreAnimation", p_score => World("ScoreText", p_score.transform, Vector2.zero).AddComponent<TextMeshPro>());
        player.CollectedCoinFX = EngineHost.Prefab("CollectedCoin", p_coin =>
        {
            CollectedCoinAnimation animation = p_coin.AddComponent<CollectedCoinAnimation>();
            Kit.Set(animation, "m_spriteRenderer", p_coin.AddComponent<SpriteRenderer>());
            Kit.Set(animation, "m_specialCoin", Kit.Sprite("Graphics/Coins/special_coin"));
            Kit.Set(animation, "m_animator", p_coin.AddComponent<Animator>());
        }).GetComponent<CollectedCoinAnimation>();
        player.collectionCoinsTextGUI = p_coins;
        player.collectionCoinsTextAnimator = p_coins.GetComponent<Animator>();
        player.normalCoinParticles = ParticlesPrefab("NormalCoinParticles").GetComponent<ParticleSystem>();
        player.bigCoinParticles = ParticlesPrefab("BigCoinParticles").GetComponent<ParticleSystem>();
        player.specialCoinParticles = ParticlesPrefab("SpecialCoinParticles").GetComponent<ParticleSystem>();
        player.dustParticles = ParticlesPrefab("DustParticles").GetComponent<ParticleSystem>();
        player.hitParticles = ParticlesPrefab("HitParticles").GetComponent<ParticleSystem>();
        return player;
    }

    private static GameObject BuildPauseMenu(Transform p_hud, ActionSceneLauncher p_launcher, PlayerController p_player)
    {
        PauseMenu pauseMenu = Kit.Node<PauseMenu>("PauseMenu", p_hud, false);
        Transform menu = pauseMenu.transform;
        Kit.Button("Resume", menu, () =>
        {
            p_launcher.UnpauseGame();
            menu.gameObject.SetActive(false);
        });
        Kit.Button("GiveUp", menu, () =>
        {
            p_launcher.UnpauseGame();
            pauseMenu.RestartGame();
        });
        Kit.Button("Home", menu, () =>
        {
            p_launcher.UnpauseGame();
            pauseMenu.GoToHome();
        });
        Toggle toggle = Kit.Node<Toggle>("ControlMode", menu);
        toggle.isOn = true;
        OnToggleValueChanged onToggle = toggle.gameObject.AddComponent<OnToggleValueChanged>();
        onToggle.OnToggleOn = new UnityEngine.Events.UnityEvent();
        onToggle.OnToggleOn.AddListener(p_player.SetCurrentModeTwoButton);
        onToggle.OnToggleOff = new UnityEngine.Events.UnityEvent();
        onToggle.OnToggleOff.AddListener(p_player.SetCurrentModeOneButton);
        toggle.onValueChanged.AddListener(onToggle.ToggleValueChanged);
        return pauseMenu.gameObject;
    }

    private static SalarySummary BuildSalarySummary(Transform p_hud, ActionSceneLauncher p_launcher)
    {
        SalarySummary summary = Kit.Node<SalarySummary>("SalarySummary", p_hud);
        Transform panel = summary.transform;
        summary.m_panelAnimator = panel.gameObject.AddComponent<Animator>();
        summary.m_actionSceneLauncher = p_launcher;
        summary.m_currentSalary = Kit.Text("Salary", panel);
        summary.m_bestSalary = Kit.Text("BestSalary", panel);
        summary.m_bestSalaryDiff = Kit.Text("SalaryDiff", panel);
        summary.m_newScore = Kit.Panel("NewScore", panel);
        summary.TipsList = Kit.Node("Tips", panel).transform;
        Kit.Text("Tip1", summary.TipsList, "Jump on rivals to take their coins.");
        Kit.Text("Tip2", summary.TipsList, "Your salary only goes up.");
        Kit.Text("Tip3", summary.TipsList, "Work years in the store to buy bonuses.");
        summary.ButtonTryAgain = Kit.Button("TryAgain", panel, p_launcher.TryAgain).gameObject;
        summary.ButtonShop = Kit.Button("Shop", panel, p_launcher.GoToNext).gameObject;
        summary.ButtonFinish = Kit.Button("Finish", panel, p_launcher.GoToNext).gameObject;
        Kit.Button("Home", panel, p_launcher.GoToHome);
        Kit.Button("GiveUp", panel, p_launcher.RestartGame);
        return summary;
    }
}
