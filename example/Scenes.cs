/*
 * Builds the objects of scenes 0, 1 and 3 each time SceneManager reports one loaded; any other
 * index builds nothing. Most components are added to an inactive object, given their fields, then
 * passed through BlankScene.Fill and activated, so Unity runs their Awake and OnEnable only once
 * the fields are set. Scene 0 gets the SDK object and a MoveToGame. Scene 1 gets the match: game
 * manager, shop, player, enemy, ball, scoring sides, camera, names and a continue button. Scene 3
 * gets the tournament. The public static fields expose what was built, so Program can send input
 * and trigger messages to it.
 */
using System.Collections.Generic;
using System.IO;
using Dalmevan.Sauce;
using Dalmevan.Sauce.Internal.Ads;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of the scenes the engine would load: builds the objects of scenes 0, 1 and 3
/// when SceneManager loads them, with blank placeholders for art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Passed to the SDK object built for scene 0. With five cohorts, GetPlayerCohort draws
    /// Random.Range(0, 6), giving six equal outcomes: one of these five, or "" for none.
    /// </summary>
    public static DalmevanSettings Settings = new DalmevanSettings
    {
        AdUnits = new AdUnits("banner", "inter", "rewarded"),
        Cohorts = new List<string> { "doubleTapSmash", "crumblingCourts", "colorChange", "currencyOn", "newTournament" }
    };

    /// <summary>
    /// Set by BuildGame on each load of scene 1, so these fields always point at the objects from
    /// the latest load.
    /// </summary>
    public static GameManager Game;
    public static ShopManager Shop;
    public static PlayerJump Player;
    public static KickBall Enemy;
    public static GameObject Ball;
    public static ScorePoint PlayerSide;
    public static ScorePoint EnemySide;
    public static NameGenerator Names;
    public static LoadScene Continue;
    /// <summary>
    /// Set by BuildTournament on each load of scene 3.
    /// </summary>
    public static NewTournamentSystem Tournament;

    public static void Register()
    {
        // Removing the handler before adding it keeps exactly one subscription, however often
        // Register is called. Removing a handler that was never added does nothing.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Build(scene.buildIndex);
    }

    public static void Build(int index)
    {
        // Scene 2 and every other index fall through all three branches and build nothing.
        if (index == 0)
        {
            // The SDK object calls DontDestroyOnLoad on itself, so it survives scene changes.
            // Without this check, reloading scene 0 would create a second SDK object, and its
            // Awake would initialise ads again.
            if (Object.FindObjectOfType<DalmevanSauceBehaviour>() == null)
            {
                var sdk = new GameObject("DalmevanSauce");
                // Unity defers Awake on an inactive object until it is activated. The SDK's Awake
                // reads settings.AdUnits, so the settings must be assigned before SetActive(true).
                sdk.SetActive(false);
                sdk.AddComponent<DalmevanSauceBehaviour>().settings = Settings;
                sdk.SetActive(true);
            }
            new GameObject("MoveToGame").AddComponent<MoveToGame>();
        }
        else if (index == 1)
        {
            BuildGame();
        }
        else if (index == 3)
        {
            BuildTournament();
        }
    }

    /// <summary>
    /// Creates the object inactive, so the new component's Awake and OnEnable wait until the caller
    /// fills its fields and activates it, either directly or through Wake.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Returns the same component so the calls can chain, as in Continue =
    /// Wake(Add&lt;LoadScene&gt;("Continue")).
    /// </summary>
    static T Wake<T>(T component) where T : Component
    {
        BlankScene.Fill(component).gameObject.SetActive(true);
        return component;
    }

    /// <summary>A character model: animator and the parts PlayerStuff points at.</summary>
    public static GameObject Character(string name)
    {
        // Every model gets the same five children. The trophy child starts hidden, and the hat and
        // glasses children serve only as parents through their transforms.
        GameObject model = BlankScene.Prefab(name, typeof(Animator));
        var stuff = model.AddComponent<PlayerStuff>();
        stuff.SmashBallTrigger = Child(model, "SmashBallTrigger", typeof(SphereCollider));
        stuff.winTrophy = Child(model, "WinTrophy");
        stuff.winTrophy.SetActive(false);
        stuff.jumpParticle = Child(model, "JumpParticle", typeof(ParticleSystem));
        stuff.hatsParent = Child(model, "Hats").transform;
        stuff.glassesParent = Child(model, "Glasses").transform;
        return model;
    }

    static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        // With no component types given, the child carries only its Transform.
        var child = new GameObject(name, components);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Order matters here. The audio manager and the shop are filled and activated before Game, so
    /// by the time Game wakes, both objects it refers to are already active. The ball, player and
    /// enemy are built after Game.
    /// </summary>
    static void BuildGame()
    {
        Game = Add<GameManager>("GameManager");
        Game._audioManager = Add<AudioManager>("AudioManager");
        // The clip names must match the strings passed to AudioManager.PlaySoundEffect. A name
        // missing from this array plays nothing.
        Game._audioManager.soundEffects = new[] { new AudioClip { name = "wallBounce" }, new AudioClip { name = "normalHitBall" }, new AudioClip { name = "jumpSounds" } };
        Wake(Game._audioManager);

        Shop = Add<ShopManager>("ShopManager");
        Game._shopManager = Shop;
        // Four skins, one for each unlock way; only the first is owned from the start.
        Shop.skinModels = new List<ShopSkinsInfo>
        {
            new ShopSkinsInfo { playerModel = Character("Custom"), playerName = "Custom", unlockType = ShopSkinsInfo.UnlockWay.Owned },
            new ShopSkinsInfo { playerModel = Character("Thunder"), playerName = "Thunder", needToUnlock = true, unlockType = ShopSkinsInfo.UnlockWay.UnlockRV, unlockRuleText = "Watch a video" },
            new ShopSkinsInfo { playerModel = Character("Kleopatra"), playerName = "Kleopatra", needToUnlock = true, unlockType = ShopSkinsInfo.UnlockWay.CurrencyUnlock, unlockRuleText = "Unlock for", skinCurrencyUnlock = 50 },
            new ShopSkinsInfo { playerModel = Character("Veteran"), playerName = "Veteran", needToUnlock = true, unlockType = ShopSkinsInfo.UnlockWay.Win10matches, unlockRuleText = "Win 10 matches" }
        };
        Shop.customSkinModels = new List<CustomSkinInfo>
        {
            new CustomSkinInfo { playerModel = Character("Rookie"), playerName = "Rookie", unlockType = CustomSkinInfo.UnlockWay.Owned },
            new CustomSkinInfo { playerModel = Character("Ninja"), playerName = "Ninja", needToUnlock = true, unlockType = CustomSkinInfo.UnlockWay.UnlockRV }
        };
        Shop.customHatsModels = new List<CustomHatsInfo>
        {
            new CustomHatsInfo { hatModel = BlankScene.Prefab("Cap"), hatName = "Cap", unlockType = CustomHatsInfo.UnlockWay.Owned },
            new CustomHatsInfo { hatModel = BlankScene.Prefab("Crown"), hatName = "Crown", needToUnlock = true, unlockType = CustomHatsInfo.UnlockWay.CurrencyUnlock, skinCurrencyUnlock = 30 },
            new CustomHatsInfo { hatModel = BlankScene.Prefab("Helmet"), hatName = "Helmet", needToUnlock = true, unlockType = CustomHatsInfo.UnlockWay.UnlockRV }
        };
        Shop.customGlassesModels = new List<CustomGlassesInfo>
        {
            new CustomGlassesInfo { glassesModel = BlankScene.Prefab("Plain"), glassesName = "Plain", unlockType = CustomGlassesInfo.UnlockWay.Owned },
            new CustomGlassesInfo { glassesModel = BlankScene.Prefab("Shades"), glassesName = "Shades", needToUnlock = true, unlockType = CustomGlassesInfo.UnlockWay.CurrencyUnlock, skinCurrencyUnlock = 20 },
            new CustomGlassesInfo { glassesModel = BlankScene.Prefab("Goggles"), glassesName = "Goggles", needToUnlock = true, unlockType = CustomGlassesInfo.UnlockWay.UnlockRV }
        };
        // Each ball pairs a normal model with a fever model; only Classic is owned.
        Shop.ballSkins = new List<BallInfo>
        {
            new BallInfo { ballModel = new GameObject("Classic"), ballFeverModel = new GameObject("ClassicFever"), ballName = "Classic", unlockType = BallInfo.UnlockWay.Owned },
            new BallInfo { ballModel = new GameObject("Beach"), ballFeverModel = new GameObject("BeachFever"), ballName = "Beach", needToUnlock = true, unlockType = BallInfo.UnlockWay.UnlockRV },
            new BallInfo { ballModel = new GameObject("Gold"), ballFeverModel = new GameObject("GoldFever"), ballName = "Gold", needToUnlock = true, unlockType = BallInfo.UnlockWay.CurrencyUnlock, skinCurrencyUnlock = 40 }
        };
        // The menu is activated before its buttons are assigned, so its Awake and OnEnable run
        // without them.
        Shop._shopMenu = Wake(Add<ShopMenu>("ShopMenu"));
        Shop._shopMenu.customCharacterButtons = new[] { new GameObject("CustomSkinButton"), new GameObject("HatButton"), new GameObject("GlassesButton") };
        Shop.notificationIcon = new GameObject("NotificationIcon");
        Shop.notificationIcon.SetActive(false);
        Shop.currentCharacter = new GameObject("Character", typeof(Animator));
        // Each string must name a public ShopManager field of type RectTransform. GetField returns
        // null for any other name, and the SetValue call then throws. Each content object gets one
        // inactive PaidItem child.
        foreach (var scroll in new[] { "scrollIndexCharaters", "scrollIndexBall", "scrollIndexGlasses", "scrollIndexHats" })
        {
            var content = (RectTransform)BlankScene.Blank(typeof(RectTransform), scroll);
            Child(content.gameObject, "PaidItem").SetActive(false);
            typeof(ShopManager).GetField(scroll).SetValue(Shop, content);
        }
        Wake(Shop);
        Wake(Game);

        // The ball is active from the start and is not passed through Wake. Program takes its
        // Collider and passes it to the trigger messages.
        Ball = new GameObject("Ball", typeof(Rigidbody), typeof(SphereCollider)) { tag = "Ball" };

        // Thrust ranges for normal jumps (10 to 20) and net jumps (20 to 30); PlayerAnim is
        // deliberately left null.
        Player = Add<PlayerJump>("Player");
        Player.gameObject.tag = "Player";
        Player.gameObject.AddComponent<Rigidbody>();
        Player.thrustMin = 10;
        Player.thrustMax = 20;
        Player.netsThrustMin = 20;
        Player.netsThrustMax = 30;
        Player.PlayerAnim = null;
        Player.gameObject.SetActive(true);

        // The child objects and the FollowBallSmoothly target are set while the enemy is still
        // inactive, so they exist before any of its components wake.
        Enemy = Add<KickBall>("Enemy");
        Enemy.gameObject.tag = "Enemy";
        Enemy.gameObject.AddComponent<Rigidbody>();
        Enemy.thrustMin = 10;
        Enemy.thrustMax = 20;
        Child(Enemy.gameObject, "JumpParticle", typeof(ParticleSystem));
        Enemy.EnemyAnim = Child(Enemy.gameObject, "EnemyAnim", typeof(Animator));
        Enemy.gameObject.AddComponent<FollowBallSmoothly>().target = Ball.transform;
        Enemy.gameObject.SetActive(true);

        // PlayerSide has playerID 1 and EnemySide has playerID 0. Program scores a won point by
        // sending OnTriggerEnter with the ball to EnemySide.
        PlayerSide = Add<ScorePoint>("PlayerSide");
        PlayerSide.playerID = 1;
        PlayerSide.gameObject.SetActive(true);
        EnemySide = Add<ScorePoint>("EnemySide");
        EnemySide.playerID = 0;
        EnemySide.gameObject.SetActive(true);

        // The Camera component and three colours are added before Wake activates the object.
        var camera = Add<LerpColor>("Main Camera");
        camera.gameObject.AddComponent<Camera>();
        camera.theColors = new[] { new Color(0.9f, 0.5f, 0.3f), new Color(0.3f, 0.6f, 0.9f), new Color(0.5f, 0.9f, 0.4f) };
        Wake(camera);

        Names = Add<NameGenerator>("NameGenerator");
        // Reads Resources/playernames.txt under the application's base directory. File.ReadAllText
        // throws if the file is missing, which aborts the rest of the scene build.
        Names.nameText = new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "playernames.txt")));
        Wake(Names);

        // Program calls Reload on this object after a two-second wait, which should move the game
        // to scene 3.
        Continue = Wake(Add<LoadScene>("Continue"));
    }

    static void BuildTournament()
    {
        // 100 entries, numbered "Opponent 1" through "Opponent 100" because the index i starts at
        // 0.
        var list = Add<NewTournamentList>("NewTournamentList");
        // As many opponents as the tournament reads before it resets at 99 wins.
        for (int i = 0; i < 100; i++)
        {
            list.newtournamentModels.Add(new NewTournamentInfo { enemyModel = BlankScene.Prefab("Enemy" + i, typeof(Animator)), enemyName = "Opponent " + (i + 1) });
        }
        list.gameObject.SetActive(true);

        Tournament = Add<NewTournamentSystem>("NewTournamentSystem");
        Tournament.newTournamentList = list;
        // The same four character names, in the same order, as the shop's skinModels.
        Tournament.skinModels = new[] { Character("Custom"), Character("Thunder"), Character("Kleopatra"), Character("Veteran") };
        // Each of the ten names must be a public field on NewTournamentSystem. Each field gets a
        // new object carrying an Animator.
        foreach (var parent in new[] { "playerParent1", "playerParent2", "playerParent3", "playerParent4", "playerParent5",
            "enemyParent1", "enemyParent2", "enemyParent3", "enemyParent4", "enemyParent5" })
        {
            typeof(NewTournamentSystem).GetField(parent).SetValue(Tournament, new GameObject(parent, typeof(Animator)));
        }
        // The player starts on the first of the five player parents.
        Tournament.thePlayerParent = Tournament.playerParent1;
        var background = Add<LerpColor>("Background");
        background.gameObject.AddComponent<Camera>();
        background.theColors = new[] { new Color(0.2f, 0.2f, 0.6f), new Color(0.6f, 0.2f, 0.2f) };
        // The background is activated before the tournament, so changeBackground is already active
        // when the tournament's own Awake runs.
        Tournament.changeBackground = Wake(background).gameObject;
        Wake(Tournament);
    }
}
