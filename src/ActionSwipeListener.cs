/*
 * Turns the fight HUD's buttons and screen swipes into player attacks, blocks, combos and fighter
 * substitutions. Each attack button first passes isAttackAllowed, which needs both fighters idle,
 * the canAttack cooldown kept by Allow_AttackOrNot and the AttackAvailable flag refilled in
 * Update. It then picks a move number from the GameConstants tables and hands it to
 * playerCombat.CallAttack. A substitution runs substitutionPressed, then switchPlayers swaps the
 * active fighter object and resetSubstitutions walks the newcomer in and reopens the HUD. A combo
 * is chosen in AttackCombo and played either after a short Invoke delay or, when the fighter is
 * far away, from Update once sprinting has closed the gap.
 */
using UnityEngine;
using System.Collections;

public class ActionSwipeListener : MonoBehaviour
{
    public playerCombat playerCombatScript;
    public playerAnimation playeranimation;
    public playerMovement pm;
    public int clickCount = 0;
    public int totalCombo = 0;
    public Vector3 initialPosition;
    public Vector3 finalPosition;
    public float swipeDistanceY;
    public float swipeDistanceX;
    /// <summary>
    /// isBlocked is set by blockPressed and cleared by blockReleased.
    /// </summary>
    public bool hasTouched, leftShield, rightShield, isBlocked = false;
    /// <summary>
    /// Reset to 0 whenever isAttackAllowed grants an attack. Update counts it down and sets
    /// AttackAvailable again once it reaches 0 or below, so with 0 the flag comes back on the very
    /// next frame.
    /// </summary>
    private float spanAttackTime;
    /// <summary>
    /// Starts false, but spanAttackTime also starts at 0, so the first Update subtracts deltaTime,
    /// goes negative and makes attacks available.
    /// </summary>
    private bool AttackAvailable;
    private float blockTime;
    private float playerEnemyGap;
    /// <summary>
    /// Filled from objects tagged "MyPlayer"; Start stores the first one in player.
    /// </summary>
    public GameObject[] players;
    public GameObject enemy, player, primaryPlayer;
    //Buttons
    public GameObject comboButton, defendButton, substituteButton;
    /// <summary>
    /// Set when a substitution starts outside the tutorial; while true, Update keeps the combo
    /// button hidden.
    /// </summary>
    public bool isSubstitutionTriggered;
    public GameObject[] substituteButtons;
    /// <summary>
    /// Indexed by player slot, so both arrays need at least GameConstants.TotalPlayers entries even
    /// though slot 0 is not refreshed.
    /// </summary>
    public UISprite[] subAvatar, subProgress;
    /// <summary>
    /// Mirrors whether the substitute buttons are enabled; Update's re-enable countdown only runs
    /// while this is false.
    /// </summary>
    private bool isSubActive;
    //Combos
    public string[] Combos;
    int totalCombos;
    /// <summary>
    /// Outside test mode AttackCombo only checks whether this is below 4 to choose a table, then
    /// overwrites it with a random 0 to 2.
    /// </summary>
    public int comboNumber;
    public int minComboNumber;
    public int maxComboNumber;
    public bool isComboButtonActive;
    public bool playingCombo;
    public GameObject ActionSwipeButtons, ActionButtons;
    //ComboAttacks
    public float timeForNextAttack;
    public float attackRatio;
    public bool canAttack;
    private GameObject joystick;
    /// <summary>
    /// Countdown in seconds before disabled substitute buttons return; reset to 10 after
    /// EnableAllSubs.
    /// </summary>
    private float subTiming = 10;
    /// <summary>
    /// Far and calledCombo hold a deferred combo. AttackCombo sets both when the enemy is more than
    /// 2.1 units away, and Update clears Far once the distance drops below 1.9, then plays the
    /// combo.
    /// </summary>
    private bool Far;
    private bool calledCombo;

    private GameObject subButtonPressed;
    /// <summary>
    /// check and checkTime limit Update's reference lookups to the first 3 seconds of accumulated
    /// time in which a "MainPlayer" object exists.
    /// </summary>
    private bool check = false;
    private float checkTime;
    private int attackType;
	/// <summary>
	/// Tutorial press counters. The first press plays the basic move and sends "PressAgain"; from
	/// the second press on the alternate move plays and the "...Performed" message is sent.
	/// Example: jab button press 1 gives count 1, AttackJab, "PressAgain"; press 2 gives count 2,
	/// AttackSwipe, "JabPerformed".
	/// </summary>
	public int jabButtonPressed, kickButtonPressed, cutPunchButtonPressed= 0;

    /// <summary>
    /// With TestCombo true, AttackCombo skips the random pick and uses comboNumber directly;
    /// AttackComboOf copies testCombo into it.
    /// </summary>
    public int testCombo;
    public bool TestCombo;

    /// <summary>
    /// Set by the first Awake only, so a second instance does not replace it.
    /// </summary>
    public static ActionSwipeListener instance;

    /// <summary>
    /// In test mode, picks the Attack_GetUp table instead of Attack_Combo.
    /// </summary>
    public bool isGetUpTest;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Runs as a coroutine: the copying and mode setup happen right away, while the scene lookups
    /// wait 0.1 s, so until then the object references are still unset.
    /// </summary>
    IEnumerator Start()
    {
        Combos = new string[GameConstants.Combos.Length];
        for (int i = 0; i < GameConstants.Combos.Length; i++)
        {
            Combos[i] = GameConstants.Combos[i];
        }

        totalCombos = Combos.Length;
        minComboNumber = 0;
        // Random.Range with ints excludes the upper bound, so with 6 combos comboNumber falls in 0
        // to 5.
        maxComboNumber = totalCombos;
        attackRatio = GameConstants.playerAttackRatio;
        if (GameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            // Outside the tutorial the substitute buttons start disabled and are turned on later
            // by Update's countdown.
            DisableAllSubs();
        }
        yield return new WaitForSeconds(0.1f);
        comboButton.SetActive(false);
        players = GameObject.FindGameObjectsWithTag("MyPlayer");
        enemy = GameObject.FindGameObjectWithTag("OponentTeam");
        playerCombatScript = LevelManager.instance.currentPlayer.GetComponent<playerCombat>();
        playeranimation = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
        pm = LevelManager.instance.currentPlayer.GetComponent<playerMovement>();
        // Points the enemy AI at the fighter currently chosen by LevelManager.
        enemy.GetComponent<AiScript>().player = LevelManager.instance.currentPlayer;
        joystick = GameObject.FindGameObjectWithTag("Joystick");

        player = players[0];
        if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            // Only the tutorial rolls a combo here; other modes roll it in Update while the combo
            // button is shown.
            comboNumber = Random.Range(minComboNumber, maxComboNumber);
        }

        if (GameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            ActionSwipeButtons.SetActive(false);
            ActionButtons.SetActive(true);
        }
        else
        {
            ActionSwipeButtons.SetActive(false);
        }
        InitialiseSubButtons();
    }
    /// <summary>
    /// Unity calls OnEnable before Start on first activation and again on every re-enable, so the
    /// avatars and life bars are refreshed each time the object comes back.
    /// </summary>
    void OnEnable()
    {
        InitialiseSubButtons();
    }
    /// <summary>
    /// Grants an attack only when the enemy AI and the player are idle, canAttack is set and
    /// AttackAvailable is true. A grant sets the player state to attack and uses up
    /// AttackAvailable, so a second call before Update refills it returns false.
    /// </summary>
    bool isAttackAllowed()
    {
        if (AiScript.currentState != AiScript.EnemyState.idle ||
            playerCombat.currentState != playerCombat.myPlayerState.idle ||
                !canAttack)
        {
            return false;
        }
        if (AttackAvailable)
        {
            playerCombat.currentState = playerCombat.myPlayerState.attack;
            AttackAvailable = false;
            spanAttackTime = 0;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Slot 0 is the fighter in the ring, so only the reserve slots from 1 upward are refreshed.
    /// </summary>
    void InitialiseSubButtons()
    {
        for (int i = 1; i < GameConstants.TotalPlayers; i++)
        {
            subAvatar[i].spriteName = "w_" + GameConstants.GetSelectedPlayer(i);
            // Life is kept as 0 to 100 and turned into a fill fraction, so a life of 75 gives
            // 0.75.
            float p = GameConstants.Players_Life[i] / 100f;
            subProgress[i].fillAmount = p;
        }
    }

    /// <summary>
    /// Uses child i of substituteButton for every slot including 0, so it needs at least
    /// TotalPlayers children.
    /// </summary>
    public void DisableAllSubs()
    {
        for (int i = 0; i < GameConstants.TotalPlayers; i++) {

            substituteButton.transform.GetChild(i).GetComponent<UIButton>().isEnabled = false;

        }
        isSubActive = false;
    }

    public void EnableAllSubs()
    {
        for (int i = 0; i < GameConstants.TotalPlayers; i++)
        {
            substituteButton.transform.GetChild(i).GetComponent<UIButton>().isEnabled = true;

        }
        isSubActive = true;
    }

    /// <summary>
    /// Reuses the pressed button for the fighter leaving the ring. Its name becomes the 1-based
    /// CurrentActivePlayer, which Substitute later parses, and its avatar and life bar use index
    /// CurrentActivePlayer - 1. Example: active player 1 pressing button "3" renames it "1", shows
    /// slot 0 on it and puts slot 2's face on the HUD.
    /// </summary>
    void ManageSubButton(GameObject btn)
    {
        btn.name = "" + GameConstants.CurrentActivePlayer;
        btn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "w_" + GameConstants.GetSelectedPlayer(GameConstants.CurrentActivePlayer - 1);
        btn.transform.GetChild(1).GetComponent<UISprite>().fillAmount = GameConstants.Players_Life[GameConstants.CurrentActivePlayer - 1] / 100f;
        HUDMenu.Share.ownFace1.spriteName = "w_" + GameConstants.GetSelectedPlayer(GameConstants.SelectedSubstitute - 1);
    }

    /// <summary>
    /// The button name has to be a 1-based player number, because int.Parse throws on anything
    /// else. The button is stored after substitutionPressed so switchPlayers can relabel it later,
    /// and it is stored even when that call was refused.
    /// </summary>
    public void Substitute(GameObject subButton)
    {
        int number = int.Parse(subButton.name);
        GameConstants.SelectedSubstitute = number;
        substitutionPressed();
        subButtonPressed = subButton;
    }
    /// <summary>
    /// Needs the same gate as an attack, then overrides the attack state it set with substitute,
    /// which is what lets AttackCombo run later in the swap.
    /// </summary>
    public void substitutionPressed()
    {
        if (!isAttackAllowed())
        {
            return;
        }
        playerCombat.currentState = playerCombat.myPlayerState.substitute;
        if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            SendMessage("SwitchPerformed");
        }
        if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            GameConstants.inTutotialSubstitute = true;
            ChairController._instance.colliderThis.enabled = false;
            ChairController._instance.colliderThis.enabled = true;

        }
        else
        {
            // Outside the tutorial the HUD is locked down for the swap: joystick hidden, action
            // buttons off, substitute buttons disabled and pickups removed.
            HUDMenu.Share.HideJoystick();
            ActionButtons.SetActive(false);
            isSubstitutionTriggered = true;
            ChairController._instance.colliderThis.enabled = false;
            DisableAllSubs();
            ChairController._instance.colliderThis.enabled = true;
            LevelManager.instance.Deactivate_PickupItems();
        }
    }
    public void substitutionReleased()
    {
        if (GameConstants.ComboCheck ||
            (AiAnimation.Share && AiAnimation.Share.isPlayingImpactAnimation()
        || (GameConstants.EnemyComboStatus ||
            playeranimation.gettingUp ||
            (AiAnimation.Share && AiAnimation.Share.isPlayingPunchAnimation()
        || (GameConstants.enemyCalledTheAttack || GameConstants.enemyCanAttackWithWeapon || GameConstants.enemyAttackingWithWeapon || GameConstants.attackingWithWeapon)))))
        {
            return;
        }
    }

    /// <summary>
    /// Swap timeline: relabel the pressed button outside the tutorial, freeze the character
    /// controller, turn the outgoing fighter toward the positioner and play ring entry; after 3 s
    /// load the newcomer's life and activate only the newcomer's object. Anything thrown inside the
    /// try is logged and swallowed, so the hand-off below still runs.
    /// </summary>
    public IEnumerator switchPlayers()
    {
        if (GameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            ManageSubButton(subButtonPressed);
        }
        playerMovement._instance.controller.enabled = false;
        GameConstants.isSubsituted = true;
        LevelManager.instance.substitute = true;
        SubstitutePlayerManager.instance.SetPositionForSub();
        LevelManager.instance.currentPlayer.transform.LookAt(SubstitutePlayerManager.instance.subPositioner.transform);
        playerAnimation.Share.animator.SetBool("ringEntry", true);
        yield return new WaitForSeconds(3f);
        // SelectedSubstitute is 1-based, so substitute 2 reads Players_Life[1].
        GameConstants.playerLife = GameConstants.Players_Life[GameConstants.SelectedSubstitute - 1];
        playerAnimation.Share.reEnter = true;
        LevelManager.instance.substitute = true;
        try
        {
            for (int i = 0; i < GameConstants.TotalPlayers; i++)
            {
                if (i == (GameConstants.SelectedSubstitute - 1))
                {
                    LevelManager.instance.Players[i].gameObject.SetActive(true);
                    // Points the shared animator at the newcomer so later SetBool calls drive the
                    // fighter now in the ring.
                    playerAnimation.Share.animator = LevelManager.instance.Players[i].GetComponent<Animator>();
                }
                else
                {
                    LevelManager.instance.Players[i].gameObject.SetActive(false);
                }
            }
            SubstitutePlayerManager.instance.SubstitutePlayer();
            LevelManager.instance.currentPlayer.transform.localPosition = SubstitutePlayerManager.instance.subPositioner.transform.localPosition;
            LevelManager.instance.currentPlayer.transform.eulerAngles = SubstitutePlayerManager.instance.subPositioner.transform.eulerAngles;
            playerMovement.canMove = false;
            if (GameObject.FindGameObjectWithTag("PlayerCollider") != null)
            {
                GameObject.FindGameObjectWithTag("PlayerCollider").GetComponent<ChairController>().setHandsForChair();
            }
            GameObject.FindGameObjectWithTag("MovementFocus").GetComponent<MovementCameraFocus>().setPlayerCamera();
            GameConstants.isSubsituted = true;
            playerAnimation.Share.animator.SetBool("ringEntry", true);
        }
        catch (System.Exception e) { Debug.Log("-------Exception:" + e); }
        // Outside the tutorial resetSubstitutions finishes the swap; the tutorial repositions at 3
        // s and fires the combo at 3.5 s instead.
        if (GameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            StartCoroutine(resetSubstitutions());
        }
        else
        {
            SubstitutePlayerManager.instance.SetPositionForIncoming();
            Invoke("ChangePosition", 3);
            Invoke("AttackCombo", 3.5f);
        }
    }
    /// <summary>
    /// Called through Invoke by its name string, so renaming it breaks the tutorial swap.
    /// </summary>
    void ChangePosition()
    {
        LevelManager.instance.currentPlayer.transform.localPosition = SubstitutePlayerManager.instance.subPositioner.transform.localPosition;
        LevelManager.instance.currentPlayer.transform.eulerAngles = SubstitutePlayerManager.instance.subPositioner.transform.eulerAngles;
        playerMovement._instance.controller.enabled = true;
    }
    /// <summary>
    /// Timeline after the swap: at 0 s place the incoming positioner; at 3 s make the substitute
    /// the active player, place it and unfreeze the controller; at 4 s show the joystick and open
    /// with a combo or go idle; at 6 s restore the action buttons, the wall layer and pickups.
    /// </summary>
    public IEnumerator resetSubstitutions()
    {
        SubstitutePlayerManager.instance.SetPositionForIncoming();
        yield return new WaitForSeconds(3f);
        GameConstants.CurrentActivePlayer = GameConstants.SelectedSubstitute;
        LevelManager.instance.currentPlayer.transform.localPosition = SubstitutePlayerManager.instance.subPositioner.transform.localPosition;
        LevelManager.instance.currentPlayer.transform.eulerAngles = SubstitutePlayerManager.instance.subPositioner.transform.eulerAngles;
        playerMovement._instance.controller.enabled = true;
        LevelManager.instance.substitute = false;
        yield return new WaitForSeconds(1);
        HUDMenu.Share.ShowJoystick();
        // Opens with a combo only above 11 life, so 12 triggers it and 11 returns the player to
        // idle. While the player state is still substitute, AttackCombo's guard lets the call
        // through.
        if (GameConstants.enemyLife > 11)
        {
            AttackCombo();
        }
        else
        {
            playerCombat.currentState = playerCombat.myPlayerState.idle;
        }
        yield return new WaitForSeconds(2f);
        ActionButtons.SetActive(true);
        GameObject.FindGameObjectWithTag("wall").gameObject.layer = LayerMask.NameToLayer("Default");
        LevelManager.instance.Activate_PickupItems();
    }

    /// <summary>
    /// Per-frame work: refill attack availability, run the substitute countdown, refresh
    /// references, show or hide the combo button, release an overloaded block, update cooldowns and
    /// play a deferred combo.
    /// </summary>
    void Update()
    {
        if (!AttackAvailable)
        {
            spanAttackTime -= Time.deltaTime;
            if (spanAttackTime <= 0)
            {
                AttackAvailable = true;
            }
        }

        if (GameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            // The countdown only runs while the fighter is more than 5 units from the
            // "SubstitutePlayer" object and the buttons are off; it looks that object up again
            // every frame.
            if (Vector3.Distance(LevelManager.instance.currentPlayer.transform.position, GameObject.FindGameObjectWithTag("SubstitutePlayer").transform.position) > 5 && !isSubActive) {
                subTiming -= Time.deltaTime;
                if (subTiming < 0)
                {
                    EnableAllSubs();
                    subTiming = 10;
                }
            }
        }
        // Re-reads the references every frame until checkTime passes 3 s, so they follow whichever
        // fighter LevelManager holds after startup.
        if (GameObject.FindGameObjectWithTag("MainPlayer") && !check) {
            players = GameObject.FindGameObjectsWithTag("MyPlayer");
            enemy = GameObject.FindGameObjectWithTag("OponentTeam");
            playerCombatScript = LevelManager.instance.currentPlayer.GetComponent<playerCombat>();
            playeranimation = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
            pm = LevelManager.instance.currentPlayer.GetComponent<playerMovement>();
            enemy.GetComponent<AiScript>().player = LevelManager.instance.currentPlayer;

            checkTime += Time.deltaTime;
            if (checkTime > 3) {
                check = true;
                checkTime = 0;
            }
        }
        if (GameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            // The combo button appears only when the enemy has more than 10 life, is not
            // breathing, the combo circle is above 0.95 and no substitution is running. While it
            // is shown, comboNumber is rolled again every frame unless TestCombo is on.
            if (GameConstants.enemyLife > 10 && AiScript.enemyCurrentState != AiScript.enemyState.breathing && HUDMenu.Share.playerComboCircle.fillAmount > 0.95f && !GameConstants.isSubsituted && !isSubstitutionTriggered)
            {
                playerCombat.playerCurrentState = playerCombat.playerState.offensive;
                comboButton.SetActive(true);
                HUDMenu.Share.playerComboCircle.gameObject.SetActive(true);
                if(!TestCombo)
                {
                    comboNumber = Random.Range(minComboNumber, maxComboNumber);
                }
            }
            else
                if (GameConstants.enemyLife < 11 || (playerAnimation.Share && !playerAnimation.Share.reEnter && GameConstants.isSubsituted))
            {
                comboButton.SetActive(false);

            }
            else
            {
                comboButton.SetActive(false);
            }
        }

        // A block ends by itself once more punches have been defended than GameConstants allows.
        if (playerAnimation.isCovered && playerAnimation.totalPunchDefended > GameConstants.totalPunchesDefendable)
        {
            blockReleased();
        }

        if (leftShield && rightShield)
        {
        }
        if (enemy && player)
        {
            playerEnemyGap = Vector3.Distance(enemy.transform.position, player.transform.position);
        }
        Allow_AttackOrNot();

        // Far is set above 2.1 units and cleared below 1.9, so between the two it keeps its last
        // value.
        if(pm && pm.distanceFromEnemy < 1.9f)
        {
            Far = false;
        }
        if(!Far && calledCombo)
        {
            // While the enemy is in an impact animation or its own combo, the deferred combo waits
            // and is tried again next frame.
            if((AiAnimation.Share && AiAnimation.Share.isPlayingImpactAnimation()) || GameConstants.EnemyComboStatus)
            {
                return;
            }
            else
            {
                playComboAnimation();
                calledCombo = false;
            }
        }
    }

    /// <summary>
    /// Counts the cooldown down by the frame time and sets canAttack in the same frame it reaches
    /// 0. With attackRatio 0.5 an attack blocks the next one for about half a second.
    /// </summary>
    void Allow_AttackOrNot()
    {
        if (timeForNextAttack > 0)
        {
            timeForNextAttack -= Time.deltaTime;
            canAttack = false;
        }
        if (timeForNextAttack <= 0)
        {
            canAttack = true;
        }
    }

    /// <summary>
    /// Arms the weapon, tells ChairController the button was used and runs AttackChair after sec
    /// seconds; a delay of 0 becomes 0.5 s. The button handlers pass 0.7.
    /// </summary>
    public void AttackChair_Sec(float sec)
    {
        if (GameConstants.mode == GameConstants.GameMode.TUTORIAL) {
			GameConstants.weaponEnabled = true;
			ChairController._instance.AttackChairButtonCalled();
			if (sec == 0) {
				sec = 0.5f;
			}
			Invoke ("AttackChair", sec);
		} else {
			GameConstants.weaponEnabled = true;
			ChairController._instance.AttackChairButtonCalled();
			if (sec == 0) {
				sec = 0.5f;
			}
			Invoke ("AttackChair", sec);
		}
    }
	/// <summary>
	/// Marks the chair attack finished for ChairController; AttackChair clears the same flag in the
	/// tutorial.
	/// </summary>
	void weaponAttackProcessComplete()
	{
		ChairController._instance.weaponAttackCompleted = true;
	}
    /// <summary>
    /// Uses Attack_Simple[7] for the chair, or Attack_GetUp[3] when isWeaponTable is set. The
    /// tutorial path skips the canAct and punch-animation checks, and both paths reset the attack
    /// cooldown.
    /// </summary>
    public void AttackChair()
    {
        if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            SendMessage("WeaponAttackPerformed");
            GameConstants.attackingWithWeapon = true;
			ChairController._instance.weaponAttackCompleted = false;
            int attackNumber = GameConstants.Attack_Simple[7];
            if (GameConstants.isWeaponTable)
            {
                attackNumber = GameConstants.Attack_GetUp[3];
            }
            playerCombatScript.CallAttack(attackNumber);
            timeForNextAttack = attackRatio;
        }
        else
        if (playerCombatScript.canAct)
        {
            if (!isPlayingPunchAnimation())
            {
                GameConstants.attackingWithWeapon = true;
                int attackNumber = GameConstants.Attack_Simple[7];
                if (GameConstants.isWeaponTable)
                {
                    attackNumber = GameConstants.Attack_GetUp[3];
                }
                playerCombatScript.CallAttack(attackNumber);
                timeForNextAttack = attackRatio;


                if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
                {
                    SendMessage("WeaponAttackPerformed");
                }
                else
                {
                }
            }
            else
            {

            }
        }
        else
        {

        }
    }

    /// <summary>
    /// canAttack is cleared even when no punch is thrown; Allow_AttackOrNot turns it back on next
    /// frame if the cooldown is already at 0.
    /// </summary>
    public void AttackJab()
    {
        canAttack = false;
        if (playerCombatScript.canAct && !isPlayingPunchAnimation())
        {
            playerCombatScript.CallAttack(GameConstants.Attack_Simple[1]);
            timeForNextAttack = attackRatio;
            if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
            {
                if (jabButtonPressed > 1)
                {
                    SendMessage("JabPerformed");
                }
                else
                {
                    SendMessage("PressAgain");
                }
            }
        }


    }

    /// <summary>
    /// Each single attack uses a fixed Attack_Simple slot: 0 cross, 1 jab, 2 left uppercut, 3 right
    /// uppercut, 4 swipe, 5 right swipe, 6 double punch. It fires only if the fighter can act and
    /// the "attack" animator flag is clear.
    /// </summary>
    public void AttackCross()
    {
        canAttack = false;
        if (playerCombatScript.canAct)
        {
            if (!isPlayingPunchAnimation())
            {
                playerCombatScript.CallAttack(GameConstants.Attack_Simple[0]);
                timeForNextAttack = attackRatio;
                if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
                {
                    if (kickButtonPressed > 1)
                    {
                        SendMessage("KicksPerformed");
                    }
                    else
                    {
                        SendMessage("PressAgain");
                    }
                }
                else
                {
                }
            }
            else
            {

            }
        }
        else
        {

        }
    }
    public void AttackUpperCutLeft()
    {
        canAttack = false;
        if (playerCombatScript.canAct)
        {
            if (!isPlayingPunchAnimation())
            {
                playerCombatScript.CallAttack(GameConstants.Attack_Simple[2]);
                timeForNextAttack = attackRatio;
                if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
                {
                    if (cutPunchButtonPressed > 1)
                    {
                        SendMessage("CutPunchesPerformed");
                    }
                    else
                    {
                        SendMessage("PressAgain");
                    }
                }
            }
            else
            {

            }
        }
        else
        {

        }
    }
    /// <summary>
    /// Shares cutPunchButtonPressed with the left uppercut, so the tutorial counts both as one
    /// step.
    /// </summary>
    public void AttackUpperCutRight()
    {
        canAttack = false;
        if (playerCombatScript.canAct)
        {
            if (!isPlayingPunchAnimation())
            {
                playerCombatScript.CallAttack(GameConstants.Attack_Simple[3]);
                timeForNextAttack = attackRatio;
                if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
                {
                    if (cutPunchButtonPressed > 1)
                    {
                        SendMessage("CutPunchesPerformed");
                    }
                    else
                    {
                        SendMessage("PressAgain");
                    }
                }
            }
            else
            {

            }
        }
        else
        {

        }
    }
    /// <summary>
    /// In the tutorial this reports "DoublePunchPerformed" on the first success, with no press
    /// counter.
    /// </summary>
    public void attackDoublePunch()
    {

        canAttack = false;
        if (playerCombatScript.canAct)
        {
            if (!isPlayingPunchAnimation())
            {
                playerCombatScript.CallAttack(GameConstants.Attack_Simple[6]);
                timeForNextAttack = attackRatio;
                if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
                {
                    SendMessage("DoublePunchPerformed");
                }
            }
            else
            {

            }
        }
        else
        {

        }

    }
    public void AttackSwipe()
    {
        canAttack = false;
        if (playerCombatScript.canAct)
        {
            if (!isPlayingPunchAnimation())
            {
                playerCombatScript.CallAttack(GameConstants.Attack_Simple[4]);
                timeForNextAttack = attackRatio;
                if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
                {
                    if (jabButtonPressed > 1)
                    {
                        SendMessage("JabPerformed");
                    }
                    else
                    {
                        SendMessage("PressAgain");
                    }
                }
                else
                {
                }
            }
            else
            {

            }
        }
        else
        {

        }
    }
    public void AttackSwipeRight()
    {
        canAttack = false;
        if (playerCombatScript.canAct)
        {
            if (!isPlayingPunchAnimation())
            {
                playerCombatScript.CallAttack(GameConstants.Attack_Simple[5]);
                timeForNextAttack = attackRatio;
                if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
                {
                    if (kickButtonPressed > 1)
                    {
                        SendMessage("KicksPerformed");
                    }
                    else
                    {
                        SendMessage("PressAgain");
                    }
                }
                else
                {
                }
            }
            else
            {

            }
        }
        else
        {

        }
    }

    /// <summary>
    /// testCombo only decides the combo directly when TestCombo is on; otherwise it just steers the
    /// table choice through the below-4 test.
    /// </summary>
    public void AttackComboOf()
    {
        comboNumber = testCombo;
        AttackCombo();
    }

    /// <summary>
    /// Passes if isAttackAllowed grants an attack, or if the player is mid-substitution. Before
    /// picking the move it stops all coroutines on both animation components, drops a held chair
    /// and zeroes combo stamina.
    /// </summary>
    public void AttackCombo()
    {
        if (!isAttackAllowed() && playerCombat.currentState!=playerCombat.myPlayerState.substitute)
        {
            return;
        }
        playerCombat.currentState = playerCombat.myPlayerState.attack;
        LevelManager.instance.Deactivate_PickupItems();
		if (GameConstants.weaponEnabled) 
		{
			ChairController._instance.DropChair ();
		}
        AiAnimation.Share.StopAllCoroutines();
        playeranimation.StopAllCoroutines();
        GameConstants.playerComboStamina = 0;
        GameConstants.ComboButtonClicked = true;
        playingCombo = true;
        comboButton.SetActive(false);
        if (!TestCombo)
        {
            // Random.Range(0, 3) gives 0, 1 or 2. A comboNumber of 2 picks from Attack_Combo; 5
            // picks from Attack_GetUp.
            if (comboNumber < 4)
            {
                comboNumber = Random.Range(0, 3);
                attackType = GameConstants.Attack_Combo[comboNumber];
            }
            else
            {
                comboNumber = Random.Range(0, 3);
                attackType = GameConstants.Attack_GetUp[comboNumber];
            }
        }
        else
        {
            if (isGetUpTest) {
                attackType = GameConstants.Attack_GetUp[comboNumber];
            } else {
                attackType = GameConstants.Attack_Combo [comboNumber];
            }
        }
        float delay = 0.3f;
        // A far fighter sprints and Update plays the combo once close; a near one plays it after
        // 0.3 s through Invoke by method name.
        if (pm.distanceFromEnemy > 2.1f)
        {
            pm.sprint = true;
            Far = true;
            calledCombo = true;
        }
        else
        {
            Invoke("playComboAnimation", delay);
        }
    }
    /// <summary>
    /// Fires the chosen move and clears isSubsituted and ringEntry. Clearing isSubsituted lets
    /// Update show the combo button again.
    /// </summary>
    void playComboAnimation()
    {
        GameConstants.isSubsituted = false;
        playerAnimation.Share.animator.SetBool("ringEntry", false);
        if (GameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            playerCombatScript.CallAttack(attackType);
            GameConstants.playerComboStamina = 0;
            isComboButtonActive = false;
            playingCombo = false;
        }
        if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            playerCombatScript.CallAttack(attackType);
            SendMessage("ComboPerformed");
        }
        GameConstants.substitueInProgress = false;
    }
    /// <summary>
    /// Clears the AI's subStarted flag if it is set.
    /// </summary>
    void ActiveSubstitute()
    {
        if (AiScript.instance.subStarted)
        {
            AiScript.instance.subStarted = false;
        }
    }
    /// <summary>
    /// Uses the chair when a weapon attack is possible and the enemy is not substituting. Otherwise
    /// the tutorial plays jab on the first press and swipe after that until it ends, and play picks
    /// one of the two at random: Random.Range(0, 2) yields 0 or 1, an even split.
    /// </summary>
    public void Button_Jab_Cross()
    {
        if (!isAttackAllowed())
        {
            return;
        }
		if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
			jabButtonPressed++;
            if (GameConstants.canAttackWithWeapon && !GameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(0.7f);
            }
            else
            if (!TutorialMenuManager.instance.tutorialEnded)
            {
                if (jabButtonPressed < 2)
                {
                    AttackJab();
                }
                else
                {
                    AttackSwipe();
                }
            }
            else
            {
                int randomButton = Random.Range(0, 2);
                if (randomButton < 1)
                {
                    AttackJab();
                }
                else
                {
                    AttackSwipe();
                }
            }
        }
        else
        {
            if (GameConstants.canAttackWithWeapon && !GameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(0.7f);
            }
            else
            {
                int randomButton = Random.Range(0, 2);
                if (randomButton < 1)
                {
                    AttackJab();
                }
                else
                {
                    AttackSwipe();
                }
            }
        }
    }
    /// <summary>
    /// Same pattern as Button_Jab_Cross for the two uppercuts, counted in cutPunchButtonPressed.
    /// </summary>
    public void ButtonUpperCut_Left_Right()
    {
        if (!isAttackAllowed())
        {
            return;
        }
		if (GameConstants.mode == GameConstants.GameMode.TUTORIAL) {
			cutPunchButtonPressed++;
			if (GameConstants.canAttackWithWeapon && !GameConstants.enemyInSubstitute) {
				AttackChair_Sec(0.7f);
			} else
			if (!TutorialMenuManager.instance.tutorialEnded) {
				if (cutPunchButtonPressed < 2) {
					AttackUpperCutLeft ();
				} else {

					AttackUpperCutRight ();
				}
			} else {
				int randomButton = Random.Range (0, 2);
				if (randomButton < 1) {
					AttackUpperCutLeft ();
				} else {
					AttackUpperCutRight ();
				}
			}
		} else {
			if (GameConstants.canAttackWithWeapon && !GameConstants.enemyInSubstitute) {
				AttackChair_Sec (0.7f);
			} else {
				int randomButton = Random.Range (0, 2);
				if (randomButton < 1) {
					AttackUpperCutLeft ();
				} else {
					AttackUpperCutRight ();
				}
			}
		}
    }
    /// <summary>
    /// Same pattern for cross and right swipe, counted in kickButtonPressed.
    /// </summary>
    public void ButtonHook_Left_Right()
    {
        if (!isAttackAllowed())
        {
            return;
        }
        if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
			kickButtonPressed++;
            if (GameConstants.canAttackWithWeapon && !GameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(0.7f);
            }
            else
            if (!TutorialMenuManager.instance.tutorialEnded)
            {
				if (kickButtonPressed < 2)
                {
                    AttackCross();
                }
                else
                {
                    AttackSwipeRight();
                }
            }
            else
            {
                int randomButton = Random.Range(0, 2);
                if (randomButton < 1)
                {
                    AttackCross();
                }
                else
                {
                    AttackSwipeRight();
                }
            }
        }
        else
        {
            if (GameConstants.canAttackWithWeapon && !GameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(0.7f);
            }
            else
            {
                int randomButton = Random.Range(0, 2);
                if (randomButton < 1)
                {
                    AttackCross();
                }
                else
                {
                    AttackSwipeRight();
                }
            }
        }
    }
    /// <summary>
    /// Chair attack when possible, otherwise the double punch; no tutorial counter is used.
    /// </summary>
    public void Button_DoublePunch()
    {
        if (!isAttackAllowed())
        {
            return;
        }
        if (GameConstants.canAttackWithWeapon && !GameConstants.enemyInSubstitute)
        {
            AttackChair_Sec(0.7f);
        }
        else
        {
            attackDoublePunch();
        }
    }
    public void AttackCovered()
    {

    }

    /// <summary>
    /// Counts a combo hit only when the fighter can act and neither the player punch nor the enemy
    /// impact flag is set.
    /// </summary>
    public void ComboAttack()
    {
        if (playerCombatScript.canAct)
        {
            if (!isPlayingPunchAnimation() && !isPlayingImpactAnimation())
            {
                totalCombo += 1;
                if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
                {
                }
            }
            else
            {

            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Target of the delayed single tap; it is invoked by name so a double tap can cancel it.
    /// </summary>
    public void rightEndClicked()
    {
        AttackCross();
    }

    public void leftEndClicked()
    {
        AttackJab();
    }

    /// <summary>
    /// Stores the screen position in pixels where the right-side press began.
    /// </summary>
    public void rightEndSwipePressed()
    {
        initialPosition = Input.mousePosition;
    }

    /// <summary>
    /// The larger axis decides when it moved more than 10 pixels: horizontal gives a right swipe,
    /// vertical a right uppercut. Otherwise it is a tap: a double click fires the double punch and
    /// cancels the pending single tap, and a single tap fires the cross after 0.2 s. Example:
    /// (100,100) to (130,110) gives dx 30 and dy 10, a right swipe.
    /// </summary>
    public void rightEndSwipeReleased()
    {
        finalPosition = Input.mousePosition;
        swipeDistanceY = Mathf.Abs(finalPosition.y - initialPosition.y);
        swipeDistanceX = Mathf.Abs(finalPosition.x - initialPosition.x);

        if (swipeDistanceX > swipeDistanceY && swipeDistanceX > 10)
        {
            AttackSwipeRight();
        }
        else if (swipeDistanceY > swipeDistanceX && swipeDistanceY > 10)
        {
            AttackUpperCutRight();
        }
        else if (ClickManager.instance.DoubleClick())
        {
            attackDoublePunch();
            CancelInvoke("rightEndClicked");
        }
        else
        {
            Invoke("rightEndClicked", 0.2f);
        }
    }

    public void doublePunchAttacked()
    {
        attackDoublePunch();
    }

    public void leftEndSwipePressed()
    {
        initialPosition = Input.mousePosition;
    }

    /// <summary>
    /// Mirror of the right side: horizontal gives a swipe, vertical a left uppercut, and a single
    /// tap becomes a jab.
    /// </summary>
    public void leftEndSwipeReleased()
    {
        finalPosition = Input.mousePosition;
        swipeDistanceY = Mathf.Abs(finalPosition.y - initialPosition.y);
        swipeDistanceX = Mathf.Abs(finalPosition.x - initialPosition.x);
        if (swipeDistanceX > swipeDistanceY && swipeDistanceX > 10)
        {
            AttackSwipe();
        }
        else if (swipeDistanceY > swipeDistanceX && swipeDistanceY > 10)
        {
            AttackUpperCutLeft();
        }
        else if (ClickManager.instance.DoubleClick())
        {
            attackDoublePunch();
            CancelInvoke("leftEndClicked");
        }
        else
        {
            Invoke("leftEndClicked", 0.2f);
        }
    }

    /// <summary>
    /// "block_1" starts the guard and blockReleased ends it with "block_3"; Update can also release
    /// it.
    /// </summary>
    public void blockPressed()
    {
        isBlocked = true;
        playerCombatScript.CallDefense("block_1");
    }

    public void blockReleased()
    {
        isBlocked = false;
        playerCombatScript.CallDefense("block_3");
        blockTime = 0;
    }

    /// <summary>
    /// Reads the "attack" bool of the first Animator found on the fighter or its children; every
    /// single attack method uses this to refuse a new punch.
    /// </summary>
    public bool isPlayingPunchAnimation()
    {
        Animator anim = playeranimation.gameObject.GetComponentInChildren<Animator>();
        return anim.GetBool("attack");
    }
    /// <summary>
    /// Reads the "impact" bool from the Animator on the enemy object itself, not its children.
    /// </summary>
    public bool isPlayingImpactAnimation()
    {
        Animator anim = enemy.gameObject.GetComponent<Animator>();
        return anim.GetBool("impact");
    }

    /// <summary>
    /// Creates a new pause menu from the prefab on each click and hides the joystick.
    /// </summary>
    public void pauseButtonClicked()
    {
        Debug.Log("Pause button Clicked");
        Instantiate(PrefabsContainer.instance.PauseMenu);
        HUDMenu.Share.HideJoystick();
    }
}
