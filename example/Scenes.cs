// The engine's part: builds the scenes that the scripts expect out of blank placeholder objects,
// wired as the scripts look them up (tags, fields, children). The tests build the same scenes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The Menu scene: the prefab container, the header, the opponents' stage and the screens.</summary>
public class MenuScene
{
    public PrefabsContainer container;
    public HeaderMenuListener header;
    public GameObject headerMenu;
    public GameObject versusScreen;
    public GameObject dailyChallengeScreen;
    public GameObject statsScreen;
    public GameObject watchVideoButton;
    public GameObject uniformScreen;
}

/// <summary>The GamePlay scene: the ring with both teams, the bench, the HUD and the cameras.</summary>
public class RingScene
{
    public LevelManager level;
    public GameObject player;
    public GameObject enemy;
    public ActionSwipeListener hud;
    public GameObject chair;
    public EntranceCamera entranceCamera;
    public SmoothFollow followCamera;
    public GameObject debugTools;
    public GameObject testFighter;
}

public static class Scenes
{
    /// <summary>A blank placeholder object; under a parent, or at the scene's root.</summary>
    public static GameObject Make(string name, GameObject parent, string tag)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            // A child starts at its parent's position.
            go.transform.localPosition = Vector3.zero;
        }
        // A null tag leaves the object's default tag untouched.
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    /// <summary>
    /// Makes an untagged object under parent with one new T and returns the component; its object
    /// is reached through gameObject.
    /// </summary>
    static T Part<T>(string name, GameObject parent) where T : Component
    {
        return Make(name, parent, null).AddComponent<T>();
    }

    /// <summary>
    /// Built with no parent, so the scene root's SetActive calls never reach it.
    /// </summary>
    static GameObject Prefab(string name)
    {
        return Engine.MakePrefab(new GameObject(name));
    }

    /// <summary>A row of three sprites, as the clash bracket shows a team.</summary>
    static GameObject[] Teams(string name, int count, GameObject parent)
    {
        // Returns count rows named name plus an index from 0, each with sprites Fighter0 to
        // Fighter2; Teams("Final_", 2, ...) gives Final_0 and Final_1.
        GameObject[] teams = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            teams[i] = Make(name + i, parent, null);
            for (int j = 0; j < 3; j++)
            {
                Part<UISprite>("Fighter" + j, teams[i]);
            }
        }
        return teams;
    }

    /// <summary>
    /// Builds the Menu scene with the versus screen open, and registers the sub-menus that the
    /// scripts load from Resources.
    /// </summary>
    public static MenuScene BuildMenu()
    {
        MenuScene menu = new MenuScene();
        GameObject root = new GameObject("Menu");
        // Built inactive so no script wakes before its fields are wired; the root is switched on
        // only once everything is in place.
        root.SetActive(false);
        menu.container = Part<PrefabsContainer>("PrefabsContainer", root);
        menu.container.MainMenuPrefab = Prefab("MainMenu");
        menu.container.PlayerSelectionMenuPrefab = Prefab("PlayerSelectionMenu");
        menu.container.PlayerLineUpMenu = Prefab("PlayerLineUpMenu");
        menu.container.PauseMenu = Prefab("PauseMenu");
        menu.container.MenuPlayerPrefab = Prefab("MenuPlayer");
        // Tagged on the prefab so every instance carries the tag.
        menu.container.MenuPlayerPrefab.tag = "MenuPlayer";
        menu.container.ParentBoxerPrefab = Prefab("ParentBoxer");
        menu.container.ParentBoxerPrefab.AddComponent<Animator>();
        // Disabled on the prefab, so instances start with the tween stopped.
        menu.container.ParentBoxerPrefab.AddComponent<TweenRotation>().enabled = false;
        menu.container.InsufficientAmountDialogue = BuildInsufficientAmountDialog();
        menu.container.VersusMenuPrefab = BuildVersusScreen();
        menu.container.clashModeMenu = BuildClashScreen();
        // Resources paths the scripts load; the versus entry is the same object as the container's
        // VersusMenuPrefab, not a second copy.
        Engine.RegisterResource("SubMenus/VersusMenu3d", menu.container.VersusMenuPrefab);
        // The alert dialog is reachable only through Resources; the container holds no reference
        // to it.
        Engine.RegisterResource("SubMenus/AlertDialog", BuildAlertDialog());

        GameObject header = Make("Header", root, "Header");
        menu.header = header.AddComponent<HeaderMenuListener>();
        menu.header.coinsLabel = Part<UILabel>("Coins", header);
        menu.header.settingButton = Part<UIButton>("Settings", header);
        // Tag strings must match the scripts' lookups exactly, odd spellings such as Headermenu,
        // OponentTeam and PlayerCamerFocus included.
        menu.headerMenu = Make("HeaderMenu", root, "Headermenu");
        Make("OpponentStage", root, "OponentTeam");
        Make("UIManager", root, "UI").AddComponent<AdManager>();

        menu.dailyChallengeScreen = BuildDailyChallengeScreen();
        menu.statsScreen = BuildStatsScreen();
        // The daily challenge, stats, watch video and uniform screens are prefabs held only by
        // MenuScene, not by the container.
        menu.watchVideoButton = Prefab("WatchVideo");
        menu.watchVideoButton.AddComponent<WatchVideo>();
        menu.uniformScreen = Prefab("UniformMenu");
        menu.uniformScreen.AddComponent<UniformColorChange>().speedSet = Part<UISlider>("Speed", menu.uniformScreen);
        root.SetActive(true);
        // A clone of the prefab, made once the root is active; versusScreen and
        // container.VersusMenuPrefab are different objects.
        menu.versusScreen = Object.Instantiate(menu.container.VersusMenuPrefab);
        return menu;
    }

    static GameObject BuildVersusScreen()
    {
        GameObject screen = Prefab("VersusMenu");
        screen.AddComponent<Animator>();
        SelectEnemyPlayerScript versus = screen.AddComponent<SelectEnemyPlayerScript>();
        versus.team1Name = Part<UILabel>("Team1Name", screen);
        versus.team2Name = Part<UILabel>("Team2Name", screen);
        versus.team1Flag = Part<UISprite>("Team1Flag", screen);
        versus.team2Flag = Part<UISprite>("Team2Flag", screen);
        versus.RankLabel = Part<UILabel>("RankLabel", screen);
        versus.RankText = Part<UILabel>("RankText", screen);
        versus.RankText.gameObject.AddComponent<UILocalize>();
        versus.strengthSlider = Part<UISlider>("Strength", screen);
        versus.strengthVal = Part<UILabel>("StrengthValue", screen);
        versus.PlayerChangeButtons = Make("PlayerChangeButtons", screen, null);
        versus.nextButton = Make("Next", screen, null);
        // One spot per enemy fighter: x = 2i - 2 gives -2, 0 and 2, two units apart around the
        // origin, each turned 180 degrees about y.
        for (int i = 0; i < GameConstants.TotalPlayers; i++)
        {
            SelectEnemyPlayerScript.CustomTransform spot = new SelectEnemyPlayerScript.CustomTransform();
            spot.position = new Vector3(2 * i - 2, 0, 0);
            spot.rotation = new Vector3(0, 180, 0);
            spot.scale = Vector3.one;
            versus.enemiesTransforms.Add(spot);
        }
        return screen;
    }

    static GameObject BuildClashScreen()
    {
        GameObject screen = Prefab("ClashModeMenu");
        ClashModeMenuListener clash = screen.AddComponent<ClashModeMenuListener>();
        // Bracket rounds halve: 16, 8, 4 and 2 teams, then the single winner taken from index 0,
        // named Winner0.
        clash.S16 = Teams("S16_", 16, screen);
        clash.qualifiers = Teams("Quarter_", 8, screen);
        clash.semiFinalist = Teams("Semi_", 4, screen);
        clash.Finalist = Teams("Final_", 2, screen);
        clash.Winner = Teams("Winner", 1, screen)[0];
        clash.WinnerLabel = Part<UILabel>("WinnerLabel", screen);
        clash.nextBtn = Make("Next", screen, null);
        return screen;
    }

    static GameObject BuildDailyChallengeScreen()
    {
        GameObject screen = Prefab("DailyChallenge");
        DailyChallengeScript daily = screen.AddComponent<DailyChallengeScript>();
        daily.dailyChallengeButton = Make("PlayButton", screen, null);
        // NGUI buttons take touches only through a collider, so the play button gets one with its
        // UIButton.
        daily.dailyChallengeButton.AddComponent<BoxCollider>();
        daily.dailyChallengeButton.AddComponent<UIButton>();
        daily.remainingTime = Part<UILabel>("RemainingTime", screen);
        return screen;
    }

    static GameObject BuildStatsScreen()
    {
        GameObject screen = Prefab("PlayerStats");
        SetupMyPlayerValues stats = screen.AddComponent<SetupMyPlayerValues>();
        stats.playerName = Part<UILabel>("Name", screen);
        stats.PlayerStamina = Part<UISlider>("Stamina", screen);
        stats.PlayerDefence = Part<UISlider>("Defence", screen);
        stats.PlayerStrength = Part<UISlider>("Strength", screen);
        stats.PlayerStaminaVal = Part<UILabel>("StaminaValue", screen);
        stats.PlayerDefenceVal = Part<UILabel>("DefenceValue", screen);
        stats.PlayerStrengthVal = Part<UILabel>("StrengthValue", screen);
        stats.percentageSliderLabel = Part<UILabel>("WinRate", screen);
        stats.progressSlider = Part<UISlider>("WinRateBar", screen);
        return screen;
    }

    static GameObject BuildInsufficientAmountDialog()
    {
        GameObject dialog = Prefab("InsufficientAmountDialog");
        InsufficientAmountDialogListener listener = dialog.AddComponent<InsufficientAmountDialogListener>();
        listener.descriptionLabel = Part<UILabel>("Description", dialog);
        listener.neededCoinsLabel = Part<UILabel>("NeededCoins", dialog);
        return dialog;
    }

    static GameObject BuildAlertDialog()
    {
        GameObject dialog = Prefab("AlertDialog");
        AlertDialogManager alert = dialog.AddComponent<AlertDialogManager>();
        alert.descriptionLabel = Part<UILabel>("Description", dialog);
        alert.coinWidget = Make("CoinWidget", dialog, null);
        alert.closeButton = Make("CloseButton", dialog, null);
        return dialog;
    }

    /// <summary>Registers BuildRing as the loader of the GamePlay level.</summary>
    public static void RegisterGamePlay()
    {
        // The built RingScene is dropped here; a loaded level's parts are reached only through
        // tags and component fields.
        Engine.RegisterScene("GamePlay", delegate { BuildRing(); });
    }

    /// <summary>A team of three fighter models, the first one in the ring.</summary>
    static List<GameObject> Fighters(string name, GameObject parent, bool firstActive)
    {
        List<GameObject> fighters = new List<GameObject>();
        for (int i = 0; i < GameConstants.TotalPlayers; i++)
        {
            // Names count from 1: PlayerFighter1 to PlayerFighter3.
            GameObject model = Make(name + (i + 1), parent, null);
            model.AddComponent<Animator>();
            // firstActive true shows only the first model, as in the ring; false hides only the
            // first, whose fighter is already in the ring, giving inactive, active, active.
            model.SetActive(firstActive ? i == 0 : i != 0);
            fighters.Add(model);
        }
        return fighters;
    }

    /// <summary>Builds the GamePlay scene: the player at z = -1 faces the enemy at z = 1.</summary>
    public static RingScene BuildRing()
    {
        RingScene ring = new RingScene();
        GameObject root = new GameObject("GamePlay");
        // Inactive while built, as in BuildMenu, so no script wakes half wired.
        root.SetActive(false);
        ring.level = Part<LevelManager>("LevelManager", root);
        Part<ClickManager>("ClickManager", root);
        GameObject sounds = Make("SoundEffectManager", root, "SoundEffectManager");
        sounds.AddComponent<AudioSource>();
        sounds.AddComponent<SoundEffectManager>();
        Make("RingCenter", root, "RingCenter");
        Make("Wall", root, "wall");
        ring.level.ringOrigin = Make("RingOrigin", root, null);
        ring.level.ladder = Make("Ladder", root, null);
        ring.level.ladder.SetActive(false);

        // The chair is built before the enemy, whose AiMovement takes it as weapon target.
        ring.chair = Make("Chair", root, null);
        ring.chair.transform.position = new Vector3(3, 0, 0);
        ring.chair.AddComponent<PickItemManager>();
        ring.chair.AddComponent<BoxCollider>();
        ring.chair.AddComponent<Rigidbody>();
        ring.level.pickupItems.Add(ring.chair);

        ring.player = Make("Player", root, "MyPlayer");
        ring.player.transform.position = new Vector3(0, 0, -1);
        ring.player.AddComponent<CharacterController>();
        ring.player.AddComponent<Animation>();
        ring.player.AddComponent<AudioSource>();
        ring.level.Players = Fighters("PlayerFighter", ring.player, true);
        ring.player.AddComponent<playerAnimation>();
        ring.player.AddComponent<playerCombat>();
        ring.player.AddComponent<playerMovement>();
        // Kept to hand it the enemy once the enemy exists further down.
        playerStatus status = ring.player.AddComponent<playerStatus>();
        Part<PlayerSubstituteManager>("SubstituteCheck", ring.player);
        GameObject playerCollider = Make("PlayerCollider", ring.player, "PlayerCollider");
        playerCollider.AddComponent<CapsuleCollider>();
        playerCollider.AddComponent<ChairController>();
        Make("EntrancePlayerFocus", ring.player, "EntrancePlayerFocus").AddComponent<TweenRotation>().enabled = false;
        Make("PlayerCameraFocus", ring.player, "PlayerCamerFocus");
        ring.level.currentPlayer = ring.player;
        ring.level.player = ring.player;

        ring.enemy = Make("Enemy", root, "OponentTeam");
        ring.enemy.transform.position = new Vector3(0, 0, 1);
        ring.enemy.AddComponent<CharacterController>();
        ring.enemy.AddComponent<AudioSource>();
        ring.enemy.AddComponent<Animator>();
        ring.level.Enemies = Fighters("EnemyFighter", ring.enemy, true);
        ring.enemy.AddComponent<AiScript>();
        ring.enemy.AddComponent<AiAnimation>();
        AiMovement aiMovement = ring.enemy.AddComponent<AiMovement>();
        aiMovement.weaponTarget = ring.chair.transform;
        aiMovement.death_Weapon = ring.chair;
        ring.enemy.AddComponent<AiSubstituteManager>();
        ring.enemy.AddComponent<AiWeaponController>();
        Make("EnemyCollider", ring.enemy, null).AddComponent<CapsuleCollider>();
        Make("EntranceEnemyFocus", ring.enemy, "EntranceEnemyFocus").AddComponent<TweenRotation>().enabled = false;
        ring.level.currentEnemy = ring.enemy;
        status.enemy = ring.enemy;

        // Benches sit in opposite corners, (-6, 0, -6) for the player and (6, 0, 6) for the enemy;
        // the entries at z = -3 and z = 3 lie behind each fighter at z = -1 and z = 1.
        GameObject playerBench = Make("PlayerBench", root, "SubstitutePlayer");
        playerBench.transform.position = new Vector3(-6, 0, -6);
        ring.level.Player_Substitutes = Fighters("PlayerBenchFighter", playerBench, false);
        SubstitutePlayerManager playerSubs = Part<SubstitutePlayerManager>("PlayerSubstitutes", root);
        playerSubs.subPositioner = Make("PlayerSubPositioner", root, null);
        playerSubs.benchPosition = playerBench.transform;
        playerSubs.entryPosition = Make("PlayerEntry", root, null).transform;
        playerSubs.entryPosition.position = new Vector3(0, 0, -3);

        // Untagged, unlike the player's bench; scripts reach it through
        // level.enemySubstitutePlayer.
        GameObject enemyBench = Make("EnemyBench", root, null);
        enemyBench.transform.position = new Vector3(6, 0, 6);
        ring.level.Enemy_Substitutes = Fighters("EnemyBenchFighter", enemyBench, false);
        ring.level.enemySubstitutePlayer = enemyBench;
        SubstituteEnemyManager enemySubs = Part<SubstituteEnemyManager>("EnemySubstitutes", root);
        enemySubs.enemySubPositioner = Make("EnemySubPositioner", root, null);
        enemySubs.benchPosition = enemyBench.transform;
        enemySubs.entryPosition = Make("EnemyEntry", root, null).transform;
        enemySubs.entryPosition.position = new Vector3(0, 0, 3);

        ring.hud = BuildHud(root);

        // Tagged CameraObject and holding no Camera, so Camera.main never returns it.
        GameObject mainCamera = Make("MainCamera", root, "CameraObject");
        ring.entranceCamera = mainCamera.AddComponent<EntranceCamera>();
        ring.followCamera = Part<SmoothFollow>("FollowCamera", root);
        // Follows the Player container, not a fighter model inside it.
        ring.followCamera.target = ring.player.transform;
        Part<MovementCameraFocus>("MovementFocus", root).tag = "MovementFocus";

        ChangeEnvironment environment = Part<ChangeEnvironment>("Environment", root);
        // Two ring and three arena textures, blank here.
        environment.ringTextures = new Texture[] { new Texture(), new Texture() };
        environment.arenaTextures = new Texture[] { new Texture(), new Texture(), new Texture() };
        environment.ringMaterial = new Material();
        environment.arenaMaterial = new Material();

        ring.debugTools = Make("DebugTools", root, null);
        ring.debugTools.AddComponent<GameControlScript>();
        // Animators of the first fighter of each team, the models Fighters leaves active.
        ring.debugTools.AddComponent<GUIScript>().player = new Animator[] { ring.level.Players[0].GetComponent<Animator>(), ring.level.Enemies[0].GetComponent<Animator>() };
        ring.testFighter = Make("TestFighter", root, null);
        ring.testFighter.AddComponent<Animator>().enabled = false;
        ring.testFighter.AddComponent<PlayerActionsListener>();
        ring.testFighter.AddComponent<StartAnimator>();
        root.SetActive(true);
        return ring;
    }

    static ActionSwipeListener BuildHud(GameObject root)
    {
        GameObject hudObject = Make("HUD", root, null);
        ActionSwipeListener hud = hudObject.AddComponent<ActionSwipeListener>();
        hudObject.AddComponent<TutorialMenuManager>();
        HUDMenu hudMenu = hudObject.AddComponent<HUDMenu>();
        hudMenu.playerComboCircle = Part<UISprite>("ComboCircle", hudObject);
        hudMenu.ownFace1 = Part<UISprite>("OwnFace", hudObject);
        hudMenu.enemyFace1 = Part<UISprite>("EnemyFace", hudObject);
        hudMenu.joystick = Make("Joystick", hudObject, "Joystick");
        hud.comboButton = Make("ComboButton", hudObject, null);
        hud.defendButton = Make("DefendButton", hudObject, null);
        hud.ActionSwipeButtons = Make("ActionSwipeButtons", hudObject, null);
        hud.ActionButtons = Make("ActionButtons", hudObject, null);
        hud.substituteButton = Make("SubstituteButtons", hudObject, null);
        // One face and one life sprite per substitute button, indexed 0 to TotalPlayers - 1 for
        // buttons named 1 to 3.
        hud.subAvatar = new UISprite[GameConstants.TotalPlayers];
        hud.subProgress = new UISprite[GameConstants.TotalPlayers];
        for (int i = 0; i < GameConstants.TotalPlayers; i++)
        {
            // Each button is named after the fighter it brings in; it shows the face and the life.
            GameObject button = Make("" + (i + 1), hud.substituteButton, null);
            button.AddComponent<UIButton>();
            hud.subAvatar[i] = Part<UISprite>("Face", button);
            hud.subProgress[i] = Part<UISprite>("Life", button);
        }
        CashScript cash = Part<CashScript>("Cash", hudObject);
        cash.valueLabel = Part<UILabel>("Value", cash.gameObject);
        cash.cashBg = Make("Background", cash.gameObject, null);
        return hud;
    }
}
