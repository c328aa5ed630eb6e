/*
 * Drives the versus screen shown before a bout: Awake picks or reads the opposing fighters, spawns
 * each inside a parent box placed from an inspector transform, and fills the names, flags, rank
 * label and strength slider. GameConstants.mode decides the path. Map matches derive opponents
 * from the map level, clash mode replays enemies already stored in GameConstants, and other modes
 * take ControllerScript's teams and then choose opponents. State flows through statics:
 * SetSelectedEnemy and setupEnemy write the chosen numbers and ENEMY_* stats into GameConstants,
 * and the start button copies playerNum and subPlayerNum into ControllerScript before loading
 * gameplay.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectEnemyPlayerScript : MonoBehaviour
{
    /// <summary>
    /// Inspector-editable placement for one opponent slot. position becomes the parent box's local
    /// position, rotation its Euler angles and the end point of its swing-in tween, and scale its
    /// local scale.
    /// </summary>
    [System.Serializable]
    public class CustomTransform
    {
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale;
    }

    GameObject myPlayer;
    GameObject opponentPlayer;
    GameObject parentBox;
    /// <summary>
    /// Rest positions captured in Awake; transformPlayers slides both fighters back to these after
    /// offsetting them.
    /// </summary>
    Vector3 playerPosition;
    Vector3 aiPlayerPosition;
    public UILabel team1Name;
    public UILabel team2Name;
    public Avatar oppAvatar;
    public Avatar oldAvatar;
    public RuntimeAnimatorController rac;
    public UISprite team1Flag;
    public UISprite team2Flag;
    public UILabel RankLabel;
    public UILabel RankText;
    public UISlider staminaSlider;
    public UISlider powerSlider;
    public UISlider defenseSlider;
    public UISlider quicknessSlider;
    public UISlider strengthSlider;
    public UILabel staminaVal;
    public UILabel powerVal;
    public UILabel defenseVal;
    public UILabel quicknessVal;
    public UILabel strengthVal;
    int randonmAnimationCount = 0;
    int playerPrice;
    /// <summary>
    /// Set by the back button when leaving a daily challenge.
    /// </summary>
    public static bool resetDailyChallenge = false;
    public AudioClip swipeSound;
    public GameObject nextButton;
    public GameObject PlayerChangeButtons;
    public Material opponentsShortsMaterial;

    /// <summary>
    /// Points at the most recently awakened instance, since Awake overwrites it unconditionally.
    /// </summary>
    public static SelectEnemyPlayerScript Share;
    /// <summary>
    /// Defaults only; every branch of Awake replaces both numbers.
    /// </summary>
    public int playerNum = 8;
    public int subPlayerNum = 2;
    int MapNoPlayer;
    GameObject enemy;
    bool enemyinstantiated;
    public int[] enemyPlayerNumber;

    /// <summary>
    /// Indexed by slot from 0 to GameConstants.TotalPlayers - 1, so it needs at least that many
    /// entries.
    /// </summary>
    public List<CustomTransform> enemiesTransforms = new List<CustomTransform>();
    public List<GameObject> Enemies = new List<GameObject>();
    /// <summary>
    /// Filled in slot order by SelectEnemyPlayers, which reads it back by slot index, so it must be
    /// empty when that method starts.
    /// </summary>
    public List<int> selectedEnemies = new List<int>();

    void Awake()
    {
        Share = this;
        MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
        PrefabsContainer.instance.instantiateMenuPlayers();
        GameConstants.loadMySelectedTeam();
        enemyPlayerNumber = new int[GameConstants.TotalPlayers];
        // Requires an Animator on this object.
        oldAvatar = gameObject.GetComponent<Animator>().avatar;
        if (GameObject.FindGameObjectWithTag("Header") != null)
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().disableSettingButton();
        }
        // A missing menu player is tolerated here and in transformPlayers, but the opponent object
        // on the next lines is used without a check and must exist.
        myPlayer = GameObject.FindGameObjectWithTag("MenuPlayer");
        if (myPlayer)
        {
            playerPosition = myPlayer.transform.position;
        }
        opponentPlayer = GameObject.FindGameObjectWithTag("OponentTeam");
        aiPlayerPosition = opponentPlayer.transform.position;

        MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
        ControllerScript.team1 = GameConstants.mySelectedTeam;
        if ((GameConstants.mode == GameConstants.GameMode.MAP_MATCH) && !enemyinstantiated)
        {
            SelectEnemyPlayers();
            playerNum = GameConstants.GetSelectedEnemy(0);
            subPlayerNum = GameConstants.GetSelectedEnemy(1);
            PlayerChangeButtons.SetActive(false);
            enemyinstantiated = true;
            PlayerChangeButtons.SetActive(false);
            // These run after SelectEnemyPlayers, so they replace the rank label and flag that
            // InstantiateMyEnemies set from the map level with values for enemy slot 0.
            team2Name.text = ControllerScript.getPlayerNameInt(GameConstants.MapLevelNo);
            RankLabel.text = " " + GameConstants.GetSelectedEnemy(0);
            team2Flag.spriteName = ControllerScript.getTeamNameInt(GameConstants.GetSelectedEnemy(0));
        }
        else if (GameConstants.mode == GameConstants.GameMode.CLASHMODE)
        {
            playerNum = GameConstants.GetSelectedEnemy(0);
            subPlayerNum = GameConstants.GetSelectedEnemy(1);
            // Enemies were chosen earlier and stored in GameConstants; each slot is only spawned
            // here, with no new choice.
            for (int i = 0; i < GameConstants.TotalPlayers; i++)
                InstantiateMyEnemies(enemiesTransforms[i], GameConstants.GetSelectedEnemy(i));
        }
        else
        {
            playerNum = ControllerScript.team2;
            subPlayerNum = ControllerScript.secTeam2;
            SelectEnemyPlayers();
            Debug.Log("i am here");
        }

        team1Name.text = GameConstants.getPlayerName();
        team1Flag.spriteName = ControllerScript.getTeamNameInt(GameConstants.mySelectedTeam);
        playerEffects();
    }




    /// <summary>
    /// Map levels give a fixed opponent: level 45 gives 45 % 20 = 5. Every twentieth level, or a
    /// clash with the player's own primary or secondary fighter, falls back to a random 1–20,
    /// because Random.Range's int maximum is exclusive.
    /// </summary>
    void randomPrimaryEnemy()
    {
        if (GameConstants.MapLevelNo % 20 != 0)
        {
            playerNum = GameConstants.MapLevelNo % 20;
            if (playerNum == GameConstants.GetSelectedPlayer() || playerNum == GameConstants.GetSecondaryPlayer())
            {
                int newPlayerNum = UnityEngine.Random.Range(1, 21);
                while (newPlayerNum == GameConstants.GetSelectedPlayer() || newPlayerNum == GameConstants.GetSecondaryPlayer())
                    newPlayerNum = UnityEngine.Random.Range(1, 21);
                playerNum = newPlayerNum;
            }
        }
        else
        {
            int newPlayerNum = UnityEngine.Random.Range(1, 21);
            while (newPlayerNum == GameConstants.GetSelectedPlayer() || newPlayerNum == GameConstants.GetSecondaryPlayer())
                newPlayerNum = UnityEngine.Random.Range(1, 21);
            playerNum = newPlayerNum;
        }
    }

    /// <summary>
    /// Draws a random 1–20 in both branches, rerolling until it differs from the player's two
    /// fighters and from the primary enemy, so playerNum must already be set.
    /// </summary>
    void randomSecondaryEnemy()
    {
        if (GameConstants.MapLevelNo % 20 != 0)
        {
            subPlayerNum = Random.Range(1, 21);
            if (subPlayerNum == GameConstants.GetSelectedPlayer() || subPlayerNum == GameConstants.GetSecondaryPlayer() || subPlayerNum == playerNum)
            {
                int newSubPlayerNum = UnityEngine.Random.Range(1, 21);
                while (newSubPlayerNum == GameConstants.GetSelectedPlayer() || newSubPlayerNum == GameConstants.GetSecondaryPlayer() || newSubPlayerNum == playerNum)
                    newSubPlayerNum = UnityEngine.Random.Range(1, 21);
                subPlayerNum = newSubPlayerNum;
            }
        }
        else
        {
            int newSubPlayerNum = Random.Range(1, 21);
            while (newSubPlayerNum == GameConstants.GetSelectedPlayer() || newSubPlayerNum == GameConstants.GetSecondaryPlayer() || newSubPlayerNum == playerNum)
                newSubPlayerNum = UnityEngine.Random.Range(1, 21);
            subPlayerNum = newSubPlayerNum;
        }
    }
    void Start()
    {
        // Animator and iTween updates scale with time, so a time scale of zero would freeze this
        // screen's animations.
        Time.timeScale = 1;
    }
    /// <summary>
    /// If an iTween is attached here, stops it and replays the slide-in from the offset start
    /// positions.
    /// </summary>
    private void checkTweening()
    {
        if (GetComponent<iTween>())
        {
            GetComponent<iTween>().enabled = false;
            transformPlayers();
        }
    }

    /// <summary>
    /// Rejects a number already picked for this bout or used by the player's own team.
    /// </summary>
    bool IsPlayerValid(int p)
    {
        // The 1-based index reads selectedEnemies[i - 1], covering every entry already chosen,
        // then every slot of the player's own team.
        for (int i = 1; i <= selectedEnemies.Count; i++)
            if (p == selectedEnemies[i - 1])
                return false;

        for (int i = 0; i < GameConstants.TotalPlayers; i++)
            if (p == GameConstants.GetSelectedPlayer(i))
                return false;
        return true;
    }
    int GenerateNewPlayerNumber()
    {
        // Range(1, 19) yields 1–18. The loop ends only if at least one of those numbers is neither
        // already chosen nor on the player's team.
        int player = UnityEngine.Random.Range(1, 19);
        while (!IsPlayerValid(player))
            player = UnityEngine.Random.Range(1, 19);
        return player;
    }
    void SelectEnemyPlayers()
    {
        int eachPlayer;
        for (int i = 0; i < GameConstants.TotalPlayers; i++)
        {
            // A level gives candidate MapLevelNo % 18. For level 22 that is 4: slot 0 takes 4 if
            // it is not on the player's team, and slot 1 then finds 4 taken and draws randomly.
            // Levels that are multiples of 18 give 0 and always draw randomly.
            if (GameConstants.MapLevelNo % 18 != 0)
            {
                eachPlayer = GameConstants.MapLevelNo % 18;
                if (!IsPlayerValid(eachPlayer))
                    selectedEnemies.Add(GenerateNewPlayerNumber());
                else
                    selectedEnemies.Add(eachPlayer);
            }
            else
                selectedEnemies.Add(GenerateNewPlayerNumber());

            // Storing before spawning matters: InstantiateMyEnemies reads slot 0 back through
            // GetSelectedEnemy(0) to set the stats.
            GameConstants.SetSelectedEnemy(i, selectedEnemies[i]);
            InstantiateMyEnemies(enemiesTransforms[i], selectedEnemies[i]);
            ControllerScript.getPlayerNameInt(selectedEnemies[i]);
        }
        // Averages the four enemy stats as fractions of 100. Opponent 1 has 40, 30, 25 and 40,
        // giving 1.35 / 4 = 0.3375, shown as "34" after f0 rounding. The stats are the ones
        // setupEnemy wrote for slot 0 during spawning.
        this.strengthSlider.value = ((GameConstants.ENEMY_QUICKNESS_VALUE / 100f) + (GameConstants.ENEMY_DEFENCE_VALUE / 100f) + (GameConstants.ENEMY_STAMINA_VALUE / 100f) + (GameConstants.ENEMY_STRENGTH_VALUE / 100f)) / 4f;
        this.strengthVal.text = (this.strengthSlider.value * 100).ToString("f0");

    }
    /// <summary>
    /// Builds one opponent: a parent box under this object holds the Resources prefab numbered by
    /// player. Its local transform is reset so the box alone decides placement.
    /// </summary>
    void InstantiateMyEnemies(CustomTransform tPlayer, int player)
    {
        parentBox = Instantiate(PrefabsContainer.instance.ParentBoxerPrefab) as GameObject;
        parentBox.transform.parent = gameObject.transform;
        enemy = Instantiate(Resources.Load("Prefabs/Opponent/Opponent_" + player)) as GameObject;
        // Records playerNum as it stands at this call. In the map-match path of Awake, that is
        // before playerNum is read back from the chosen enemies.
        GameConstants.primEnemyNum = playerNum;
        enemy.transform.parent = parentBox.transform;
        enemy.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("MenuAnimationController") as RuntimeAnimatorController;
        enemy.transform.localScale = Vector3.one;
        enemy.transform.localPosition = Vector3.zero;
        enemy.transform.localEulerAngles = Vector3.zero;
        parentBox.transform.localPosition = tPlayer.position;
        parentBox.transform.eulerAngles = tPlayer.rotation;
        parentBox.transform.localScale = tPlayer.scale;
        // The box swings 50 degrees about Y into place. A slot rotation of (0, 180, 0) tweens from
        // (0, 130, 0).
        Vector3 from = new Vector3(tPlayer.rotation.x, tPlayer.rotation.y - 50, tPlayer.rotation.z);
        parentBox.GetComponent<TweenRotation>().from = from;
        parentBox.GetComponent<TweenRotation>().to = tPlayer.rotation;
        parentBox.GetComponent<TweenRotation>().enabled = true;
        if (GameConstants.mode == GameConstants.GameMode.MAP_MATCH)
        {
            RankText.text = "Level";
            RankLabel.text = "" + GameConstants.MapLevelNo;
            // (MapLevelNo - 31) * -1 equals 31 - MapLevelNo, so level 10 asks for team 21.
            team2Flag.spriteName = ControllerScript.getTeamNameInt((GameConstants.MapLevelNo - 31) * -1);
        }
        else
        {
            RankText.text = "rank";
            RankLabel.text = "" + playerNum;
            team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
            team2Name.text = ControllerScript.getPlayerNameInt(playerNum);
        }
        // Stats always follow slot 0, whichever slot was just spawned.
        setupEnemy(GameConstants.GetSelectedEnemy(0));
        // Uses the displayed text as the localization key, then reloads the current language so
        // the label is translated from that key.
        RankText.GetComponent<UILocalize>().key = RankText.text;
        Localization.LoadAndSelect(Localization.language);

    }
    /// <summary>
    /// Uses enemy and parentBox, which hold only the most recently spawned opponent. Unlike
    /// SelectEnemyPlayers, it writes the raw percentage without f0 formatting, such as "33.75".
    /// </summary>
    void SetupValues()
    {
        Debug.Log(strengthSlider.value);
        this.strengthSlider.value = ((GameConstants.ENEMY_QUICKNESS_VALUE / 100f) + (GameConstants.ENEMY_DEFENCE_VALUE / 100f) + (GameConstants.ENEMY_STAMINA_VALUE / 100f) + (GameConstants.ENEMY_STRENGTH_VALUE / 100f)) / 4f;
        this.strengthVal.text = "" + this.strengthSlider.value * 100;
        Debug.Log(strengthSlider.value);
        enemy.GetComponent<Animator>().runtimeAnimatorController = parentBox.GetComponent<Animator>().runtimeAnimatorController;
        parentBox.GetComponent<Animator>().Rebind();
        transformPlayers();

    }

    void Update()
    {

    }

    private void setupEnemy(int OpponentNumber)
    {
        // Map stats grow two points per level from bases of 30 and 15. Level 10 gives 50 defence,
        // stamina and strength and 35 quickness.
        if (GameConstants.mode == GameConstants.GameMode.MAP_MATCH)
        {
            GameConstants.ENEMY_DEFENCE_VALUE = 30 + GameConstants.MapLevelNo * 2;
            GameConstants.ENEMY_STAMINA_VALUE = 30 + GameConstants.MapLevelNo * 2;
            GameConstants.ENEMY_STRENGTH_VALUE = 30 + GameConstants.MapLevelNo * 2;
            GameConstants.ENEMY_QUICKNESS_VALUE = 15 + GameConstants.MapLevelNo * 2;
        }
        else
        {
            Debug.Log("//setupEnemy*******:" + OpponentNumber);
            // Opponent numbers with no case, such as 16 to 18 from GenerateNewPlayerNumber, leave
            // the ENEMY_* values from before unchanged.
            switch (OpponentNumber)
            {
                case 15:
                    GameConstants.ENEMY_DEFENCE_VALUE = 90;
                    GameConstants.ENEMY_STAMINA_VALUE = 85;
                    GameConstants.ENEMY_STRENGTH_VALUE = 90;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 75;
                    break;
                case 14:
                    GameConstants.ENEMY_DEFENCE_VALUE = 90;
                    GameConstants.ENEMY_STAMINA_VALUE = 85;
                    GameConstants.ENEMY_STRENGTH_VALUE = 90;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 75;
                    break;
                case 13:
                    GameConstants.ENEMY_DEFENCE_VALUE = 75;
                    GameConstants.ENEMY_STAMINA_VALUE = 85;
                    GameConstants.ENEMY_STRENGTH_VALUE = 75;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 70;
                    break;
                case 12:
                    GameConstants.ENEMY_DEFENCE_VALUE = 75;
                    GameConstants.ENEMY_STAMINA_VALUE = 85;
                    GameConstants.ENEMY_STRENGTH_VALUE = 75;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 70;
                    break;
                case 11:
                    GameConstants.ENEMY_DEFENCE_VALUE = 60;
                    GameConstants.ENEMY_STAMINA_VALUE = 70;
                    GameConstants.ENEMY_STRENGTH_VALUE = 50;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 55;
                    break;
                case 10:
                    GameConstants.ENEMY_DEFENCE_VALUE = 80;
                    GameConstants.ENEMY_STAMINA_VALUE = 75;
                    GameConstants.ENEMY_STRENGTH_VALUE = 80;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 75;
                    break;
                case 9:
                    GameConstants.ENEMY_DEFENCE_VALUE = 72;
                    GameConstants.ENEMY_STAMINA_VALUE = 70;
                    GameConstants.ENEMY_STRENGTH_VALUE = 65;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 67;
                    break;
                case 8:
                    GameConstants.ENEMY_DEFENCE_VALUE = 75;
                    GameConstants.ENEMY_STAMINA_VALUE = 85;
                    GameConstants.ENEMY_STRENGTH_VALUE = 75;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 70;
                    break;
                case 7:
                    GameConstants.ENEMY_DEFENCE_VALUE = 70;
                    GameConstants.ENEMY_STAMINA_VALUE = 80;
                    GameConstants.ENEMY_STRENGTH_VALUE = 60;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 60;
                    break;
                case 6:
                    GameConstants.ENEMY_DEFENCE_VALUE = 65;
                    GameConstants.ENEMY_STAMINA_VALUE = 65;
                    GameConstants.ENEMY_STRENGTH_VALUE = 60;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 60;
                    break;
                case 5:
                    GameConstants.ENEMY_DEFENCE_VALUE = 50;
                    GameConstants.ENEMY_STAMINA_VALUE = 60;
                    GameConstants.ENEMY_STRENGTH_VALUE = 40;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 50;
                    break;
                case 4:
                    GameConstants.ENEMY_DEFENCE_VALUE = 45;
                    GameConstants.ENEMY_STAMINA_VALUE = 40;
                    GameConstants.ENEMY_STRENGTH_VALUE = 30;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 45;
                    break;
                case 3:
                    GameConstants.ENEMY_DEFENCE_VALUE = 40;
                    GameConstants.ENEMY_STAMINA_VALUE = 30;
                    GameConstants.ENEMY_STRENGTH_VALUE = 25;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 40;
                    break;
                case 2:
                    GameConstants.ENEMY_DEFENCE_VALUE = 30;
                    GameConstants.ENEMY_STAMINA_VALUE = 40;
                    GameConstants.ENEMY_STRENGTH_VALUE = 35;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 40;
                    break;
                case 1:
                    GameConstants.ENEMY_DEFENCE_VALUE = 40;
                    GameConstants.ENEMY_STAMINA_VALUE = 30;
                    GameConstants.ENEMY_STRENGTH_VALUE = 25;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 40;
                    break;
                case 0:
                    GameConstants.ENEMY_DEFENCE_VALUE = 40;
                    GameConstants.ENEMY_STAMINA_VALUE = 30;
                    GameConstants.ENEMY_STRENGTH_VALUE = 25;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 40;
                    break;
            }
        }
    }

    void transformPlayers()
    {
        if (myPlayer)
        {
            // Snaps each fighter to an offset, 2 right and 4 back for the player and 12 left and 3
            // back for the opponent, then eases it over 0.175 seconds to the position captured in
            // Awake.
            myPlayer.transform.position = new Vector3(playerPosition.x + 2, playerPosition.y, playerPosition.z - 4);
            iTween.MoveTo(myPlayer, iTween.Hash("x", playerPosition.x, "z", playerPosition.z, "easetype", iTween.EaseType.easeInOutSine, "time", 0.175f));
        }
        if (opponentPlayer)
        {
            opponentPlayer.transform.position = new Vector3(aiPlayerPosition.x - 12, aiPlayerPosition.y, aiPlayerPosition.z - 3);
            iTween.MoveTo(opponentPlayer, iTween.Hash("x", aiPlayerPosition.x, "z", aiPlayerPosition.z, "easetype", iTween.EaseType.easeInOutSine, "time", 0.175f));
        }

    }
    public void startMatchButtonClicked()
    {
        // Hands both enemy numbers to ControllerScript before the scene change, then destroys the
        // whole menu hierarchy.
        ControllerScript.team2 = playerNum;
        ControllerScript.secTeam2 = subPlayerNum;
        ControllerScript.LoadGamePlayScene();
        Destroy(transform.root.gameObject);
    }

    public void backButtonClicked()
    {

        // The first three tests are independent ifs, and the rest form one else-if chain. Because
        // mode holds a single value, at most one destination menu or scene is opened.
        if (GameConstants.mode == GameConstants.GameMode.CONTINUE)
        {
            Instantiate(PrefabsContainer.instance.MainMenuPrefab);

        }
        if (GameConstants.mode == GameConstants.GameMode.MAP_MATCH)
        {

            ControllerScript.loadMapScene();
        }
        if (GameConstants.mode == GameConstants.GameMode.CLASHMODE)
        {
            Instantiate(PrefabsContainer.instance.clashModeMenu);
        }
        if (GameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE)
        {
            resetDailyChallenge = true;
            Instantiate(PrefabsContainer.instance.MainMenuPrefab);
        }
        else if (GameConstants.mode == GameConstants.GameMode.SUDDEN_DEATH)
        {
            Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
        }
        else if (GameConstants.mode == GameConstants.GameMode.LEAGUE)
        {
            Instantiate(Resources.Load("Menus/CountrySelectionMenu"));
        }

        else if (GameConstants.mode == GameConstants.GameMode.WORLDCUP)
        {
            Instantiate(Resources.Load("Menus/wcGroupStage"));
        }

        // Unity destroys objects at the end of the frame, so the header lookup below still runs.
        // The header is found by tag rather than through this hierarchy.
        Destroy(transform.root.gameObject);

        if (GameObject.FindGameObjectWithTag("Header") != null)
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
        }
    }
    public void buyButtonClicked()
    {

        // Success requires a Header-tagged object, because updateCoins is called on it without a
        // check.
        if (GameConstants.getCoins() >= playerPrice)
        {
            GameConstants.updateCoins(GameConstants.getCoins() - playerPrice);
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            GameConstants.unlockItem("Opponent_" + playerNum);
        }
        else
        {
            // Records the shortfall: a price of 500 with 320 coins stores 180.
            GameConstants.neededCoins = playerPrice - GameConstants.getCoins();
            // Each failed purchase adds one subscription to the static event, and the handler
            // below removes one when confirmed.
            InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += new InsufficientAmountDialogListener.OnClickEvent(AlertDialogConfirmButtonClicked);
            InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
            AlertDialogManager.enableCloseButton = true;
            Instantiate(PrefabsContainer.instance.InsufficientAmountDialogue);
        }
    }
    void AlertDialogConfirmButtonClicked()
    {

        // Removing works because delegates built from the same method and target compare equal.
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= new InsufficientAmountDialogListener.OnClickEvent(AlertDialogConfirmButtonClicked);
    }
    void updateEnemyPrice()
    {
        // The array must be longer than playerNum.
        playerPrice = itemsPriceMenu.unlockEnemyPrice[playerNum];
    }


    void updateLanguage()
    {

    }

    /// <summary>
    /// Copies only the public fields returned by GetFields, not properties, into a new component of
    /// the same type. Reference-typed values are assigned, so both components share the same
    /// objects. It also destroys this object's Animator, whatever is being copied.
    /// </summary>
    Component CopyComponent(Component original, GameObject destination)
    {
        System.Type type = original.GetType();
        Destroy(gameObject.GetComponent<Animator>());
        Component copy = destination.AddComponent(type);

        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach(System.Reflection.FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy;
    }
    void playerEffects()
    {
        // Range(0, 8) yields 0–7, and 2–5 collapse into 1. Effect 1 therefore appears with chance
        // 5/8, while 0, 6 and 7 each appear with chance 1/8.
        int effectNumber = Random.Range(0, 8);
        if (effectNumber > 1 && effectNumber < 6)
            effectNumber = 1;
        GameObject effect = Instantiate(Resources.Load("Effects/HitEffect" + effectNumber)) as GameObject;
        effect.layer = 5;
        // Places the effect half a unit right of and above the player-change buttons, and one unit
        // nearer on z.
        effect.transform.position = new Vector3(PlayerChangeButtons.transform.position.x + 0.5f, PlayerChangeButtons.transform.position.y + 0.5f, PlayerChangeButtons.transform.position.z - 1f);
    }
}
