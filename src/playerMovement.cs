/*
 * Moves the player's CharacterController and keeps the player facing the enemy or a ladder. Update
 * first sets the static canMove from playerCombat and AiScript. It then climbs, or runs MovePlayer
 * plus a constant downward step, and after that reads joystick input. FixedUpdate handles
 * sprinting forward and falling until grounded. MovePlayer picks between walking to a substitute,
 * walking in to pin, or camera-relative joystick movement, and sets walk and sprint through
 * playerAnimation. The public state methods set playerCombat.playerCurrentState and the camera
 * focus.
 */
using UnityEngine;

public class playerMovement : MonoBehaviour
{

    public float movSpeed = 0.3f;
    public float runSpeed = 2.0f;
    public int rotSpeed = 5;
    private Vector3 attackPosition;
    private Vector3 defensePosition;
    private Vector3 restPosition;
    private Vector3 comboPosition;
    private Vector3 comboPosition3;
    private Vector3 comboPosition4;
    public float climbSpeed = 0.3f;
    public float gravitySpeed = 9.8f;
    bool isDead = false;
    private Vector3 moveDirection = Vector3.zero;
    public CharacterController controller;
    private Quaternion rotInitial;
    public float rotationSpeed = 45.0f;

    public GameObject enemy;
    public float distanceFromEnemy;
    public playerAnimation playerAnimationScript;
    /// <summary>
    /// Only the first instance to Start is kept.
    /// </summary>
    public static playerMovement _instance;
    public PlayerSubstituteManager playerSubstituteManagerScript;
    public float sprintSpeed = 5.0f;
    bool shouldRotate = true;
    float playerXPosition;
    public bool sprint;
    public float turnSmoothDamp = 0.2f;
    public float turnSmoothVelocity;
    public bool moving;
    GameObject cameraObject;
    public Vector2 input;
    /// <summary>
    /// Static and recalculated in every Update; testCanMove copies it before that, so it shows the
    /// previous frame's value.
    /// </summary>
    public static bool canMove = true;
    public bool testCanMove;
    /// <summary>
    /// While true, Update skips MovePlayer and gravity, and FixedUpdate lowers the player until
    /// grounded.
    /// </summary>
    public bool moveDown;
    public bool moveUp;
    public bool lookatLadder;
    public float distanceToStopGrounding = 0.5f;
    public GameObject Ground;
    public float distanceFromGround;
    /// <summary>
    /// While set, MovePlayer walks to the enemy and, within 2.1 units, calls LevelManager.Pin and
    /// clears it.
    /// </summary>
    public bool moveForPin;
    // Use this for initialization
    void Start()
    {

        if (_instance == null)
        {
            _instance = this;
        }
        playerSubstituteManagerScript = GetComponentInChildren<PlayerSubstituteManager>();
        enemy = LevelManager.instance.currentPlayer.GetComponent<playerStatus>().enemy;
        rotInitial = transform.rotation;

        playerAnimationScript = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
        restPosition = new Vector3(0, 0.22f, -2.0f);
        attackPosition = new Vector3(0, 0.22f, 0.8f);
        defensePosition = new Vector3(0, 0.22f, 0.8f);
        comboPosition = new Vector3(0, 0.22f, 2.5f);
        comboPosition3 = new Vector3(0, 0.22f, 3.0f);
        comboPosition4 = new Vector3(0, 0.22f, 4.5f);
        playerXPosition = transform.position.x;
        cameraObject = GameObject.FindGameObjectWithTag("CameraObject");
        controller = GetComponent<CharacterController>();
        canMove = true;
        // Snaps the current player's height to 0.08 and keeps x and z.
        LevelManager.instance.currentPlayer.transform.position = new Vector3(LevelManager.instance.currentPlayer.transform.position.x, 0.08f, LevelManager.instance.currentPlayer.transform.position.z);
        Ground = GameObject.FindGameObjectWithTag("RingCenter");
    }


    // Update is called once per frame
    void Update()
    {
        distanceFromEnemy = Vector3.Distance(transform.position, enemy.transform.position);
        testCanMove = canMove;
        // Movement is allowed only when the player is idle and the enemy is not attacking.
        if (playerCombat.currentState == playerCombat.myPlayerState.idle && AiScript.currentState != AiScript.EnemyState.attack)
        {
            canMove = true;
        }
        else
        {
            canMove = false;
        }

        if (!isDead)
        {
            controller = GetComponent<CharacterController>();


            if (moveUp)
            {
                MoveUp();
            }
            else if (!moveDown)
            {
                MovePlayer();
                // Falls at a constant speed, not an accelerating one: 9.8 × 0.016 ≈ 0.157 units in
                // a 60 fps frame.
                Vector3 move = Vector3.down * gravitySpeed;
                LevelManager.instance.currentPlayer.GetComponent<playerMovement>().controller.Move(move * Time.deltaTime);
            }

            // Runs after MovePlayer, so MovePlayer always uses the previous frame's input.
            GetInput();
            if (enemy != null && shouldRotate == true && moveDown == false && lookatLadder == false && !ActionSwipeListener.instance.isSubstitutionTriggered && !GameConstants.isSubsituted)
            {
                // Uses the enemy's position at the player's own height, so only yaw turns; each
                // frame covers rotSpeed × dt of the remaining angle, for example 5 × 0.02 = 10%.
                Vector3 enemyDirection = new Vector3(enemy.transform.position.x, transform.position.y, enemy.transform.position.z);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(enemyDirection - transform.position), rotSpeed * Time.deltaTime);
            }
            else if (moveDown == false && lookatLadder)
            {
                Vector3 ladderDirection = new Vector3(LevelManager.instance.ladder.transform.position.x, transform.position.y, LevelManager.instance.ladder.transform.position.z);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(ladderDirection - transform.position), rotSpeed * Time.deltaTime);
            }

        }
    }//end of update

    /// <summary>
    /// Time.deltaTime in Sprint returns the fixed step here. controller.isGrounded reflects the
    /// last Move, so descent stops on the step after touching ground.
    /// </summary>
    private void FixedUpdate()
    {
        if (sprint && !isDead)
        {
            Sprint();
        }
        distanceFromGround = Vector3.Distance(transform.position, Ground.transform.position);
        if (moveDown == true)
        {
            if (controller.isGrounded != true)
            {
                MoveDown();
            }  
        }
    }

    /// <summary>
    /// Reads the CnControls axes only when canMove is true, otherwise zero; moving follows whether
    /// input is non-zero.
    /// </summary>
    private void GetInput()
    {
        if (canMove)
        {
            input = new Vector2(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));
        }
        else
        {
            input = Vector2.zero;
        }

        if (input != Vector2.zero)
        {
            moving = true;
        }
        else
        {
            moving = false;
        }
    }

    /// <summary>
    /// Climbs along local up at climbSpeed, pitches the body 12 degrees, and zeroes the walk and
    /// sprint blends.
    /// </summary>
    private void MoveUp()
    {
        Vector3 moveDir = transform.up;
        controller.Move(moveDir * Time.deltaTime * climbSpeed);
        transform.localEulerAngles = new Vector3(12, transform.localEulerAngles.y, transform.localEulerAngles.z);
        playerAnimation.Share.Walk(0.0f);
        playerAnimationScript.Sprint(false);
    }

    /// <summary>
    /// Ends any climb: clears moveUp, sets the pitch back to 0, and drops at gravitySpeed.
    /// shouldRotate stays false until MovePlayer sets it again.
    /// </summary>
    private void MoveDown()
    {
        shouldRotate = false;
        moveUp = false;
        transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
        Vector3 moveDir = -transform.up;
        controller.Move(moveDir * Time.deltaTime * gravitySpeed);
        playerAnimation.Share.Walk(0.0f);
        playerAnimationScript.Sprint(false);
    }

    private void MovePlayer()
    {
        if (GameConstants.mode == GameConstants.GameMode.TUTORIAL && GameConstants.inTutotialSubstitute)
        {
            shouldRotate = false;
            // SelectedSubstitute counts from 1, so 1 picks element 0 of Player_Substitutes.
            transform.LookAt(LevelManager.instance.Player_Substitutes[GameConstants.SelectedSubstitute - 1].gameObject.transform.position);
            controller.Move(transform.forward * Time.deltaTime * movSpeed);
            playerAnimation.Share.Walk(1.0f);
            Debug.Log("Moving towards Substitute Tutorial");
        }
        else if (ActionSwipeListener.instance.isSubstitutionTriggered == true)
        {
            Debug.Log("Moving towards Substitute");
            // Walks only until PlayerSubstituteManager reports its own trigger, and marks the
            // substitution as in progress while walking.
            if (playerSubstituteManagerScript.isSubstitutionTriggered == false)
            {
                GameConstants.substitueInProgress = true;
                transform.LookAt(LevelManager.instance.Player_Substitutes[GameConstants.SelectedSubstitute - 1].gameObject.transform.position);
                controller.Move(transform.forward * Time.deltaTime * movSpeed);
                playerAnimationScript.Walk(1.0f);
            }
        }

        else if (moveForPin)
        {
            if (distanceFromEnemy > 2.1f)
            {
                transform.LookAt(enemy.transform.position);
                controller.Move(transform.forward * Time.deltaTime * movSpeed);
                playerAnimationScript.Walk(1.0f);
            }
            else
            {
                playerAnimationScript.Walk(0.0f);
                LevelManager.instance.Pin();
                moveForPin = false;
            }
        }
        else
        {
            LevelManager.instance.currentPlayer.transform.position = new Vector3(LevelManager.instance.currentPlayer.transform.position.x, LevelManager.instance.currentPlayer.transform.position.y, LevelManager.instance.currentPlayer.transform.position.z);

            Vector3 targetDir = new Vector3(input.x, 0.0f, input.y);
            // The joystick x and y become x and z, then turn into the camera's frame, so "up"
            // moves away from the camera.
            targetDir = cameraObject.transform.TransformDirection(targetDir);

            // Uses movement focus while moving, and switches back to OWN_FOCUS only if movement
            // focus was the current state.
            if (moving == true)
            {
                LevelManager.cameraState = LevelManager.GameCameraState.Movement_Focus;
            }
            else if (LevelManager.cameraState == LevelManager.GameCameraState.Movement_Focus)
            {
                LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
            }

            if (targetDir != Vector3.zero || input != Vector2.zero)
            {
                LevelManager.instance.currentPlayer.transform.rotation = Quaternion.LookRotation(targetDir);
                LevelManager.instance.currentPlayer.GetComponent<playerMovement>().controller.Move(targetDir * Time.deltaTime * movSpeed);
            }


            // Joystick input stops the automatic facing of the enemy; idle without a sprint brings
            // it back.
            if (input != Vector2.zero)
            {
                playerAnimationScript.Walk(1.0f);
                playerAnimationScript.Sprint(false);
                shouldRotate = false;
            }
            else if (sprint == false)
            {
                playerAnimationScript.Walk(0.0f);
                playerAnimationScript.Sprint(false);
                shouldRotate = true;
            }
            else
            {
                playerAnimationScript.Walk(0.0f);
            }

            // Reads the raw axes, not the canMove-gated input, to bring back facing and clear the
            // sprint blend when the stick is released.
            if (CnControls.CnInputManager.GetAxis("Horizontal") != 0 || CnControls.CnInputManager.GetAxis("Vertical") != 0)
            {

            }
            else if (sprint == false)
            {
                shouldRotate = true;
                playerAnimationScript.Sprint(false);
            }

            // A sprint keeps the player facing the enemy and drops the sprint blend within 2.1
            // units.
            if (sprint == true)
            {
                shouldRotate = true;
                if (distanceFromEnemy < 2.1f)
                {
                    playerAnimationScript.Sprint(false);
                }
            }
        }
    }

    /// <summary>
    /// Speed is sprintSpeed × movSpeed along local forward, 5 × 0.3 = 1.5 units/s by default.
    /// Within 1.9 units the sprint ends and pickups activate; within 2 the sprint blend set at the
    /// start of this call is cleared.
    /// </summary>
    private void Sprint()
    {
        moveDirection = new Vector3(0, 0, sprintSpeed);
        moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= movSpeed;
        controller.Move(moveDirection * Time.deltaTime);
        playerAnimationScript.Sprint(true);
        if (distanceFromEnemy < 1.9f)
        {
            sprint = false;
            LevelManager.instance.Activate_PickupItems();
        }
        if (distanceFromEnemy < 2)
        {
            playerAnimationScript.Sprint(false);
        }

    }

    /// <summary>
    /// Turning on walking lets playAnimation's playNonCombatAnimations choose the walking blend
    /// from velocity.
    /// </summary>
    public void Offensive()
    {
        if (moving != true)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
        }
        RestrictPlayerWithinRange();

        playerAnimationScript.walking = true;
    }

    public void RestrictPlayerWithinRange()
    {
    }

    public void Defensive()
    {
        playerCombat.playerCurrentState = playerCombat.playerState.defensive;
        RestrictPlayerWithinRange();
        playerAnimationScript.walking = true;
    }

    /// <summary>
    /// Turning off walking sends playNonCombatAnimations to the idle branch.
    /// </summary>
    public void TakeBreath()
    {
        controller = GetComponent<CharacterController>();
        playerCombat.playerCurrentState = playerCombat.playerState.breathing;
        playerAnimationScript.walking = false;
    }

    public void FightAgain()
    {
    }

    public void OffensiveCombo()
    {
        playerCombat.playerCurrentState = playerCombat.playerState.offensive;

        if (moving != true)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
        }
        RestrictPlayerWithinRange();


    }

    public void OffensiveCombo3()
    {
        playerCombat.playerCurrentState = playerCombat.playerState.offensive;
        if (moving != true)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
        }
        RestrictPlayerWithinRange();
    }

    public void OffensiveCombo4()
    {
        playerCombat.playerCurrentState = playerCombat.playerState.offensive;

        if (moving != true)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
        }
    }

    /// <summary>
    /// Stops movement, rotation and sprint; a descent already started by moveDown in FixedUpdate
    /// still goes on.
    /// </summary>
    public void Dead()
    {
        isDead = true;
    }
}
