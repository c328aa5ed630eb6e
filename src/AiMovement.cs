/*
 * Moves the enemy by writing its transform each frame and tells AiAnimation which Walk and Sprint
 * values to show. Update either chases the player until playerMovement reports a distance of 2.1
 * or less, or runs the substitute walk, the weapon/origin walk and, once enabled, the after-death
 * sequence. The after-death sequence is a chain of flags advanced by three-second Invoke delays:
 * walk to the weapon and take it, walk to the ring origin and place the ladder, then climb. Flat
 * targets copy the enemy's own y, so LookAt only turns it horizontally.
 */
using UnityEngine;

public class AiMovement : MonoBehaviour {
	
	public static AiMovement _instance;

	private void Awake(){
		// Keeps the first instance that wakes; later instances do not replace it.
		if(_instance == null){
			_instance = this;
		}
	}

	/// <summary>
	/// While true, MoveForSubstitute walks toward the selected substitute instead of facing target.
	/// </summary>
	public bool canMove = false;
	/// <summary>
	/// Holds the enemy still, with Walk at 0, while it keeps facing target.
	/// </summary>
	public bool shouldWait = false;
	public Vector3 lookatForGoingOut;

	public float movementSpeed = .8f;
	public float sprintSpeed = 1.8f;
	public float gravity = 20.0f;
	public float rayDistance = 100f;
	Vector3 forwardVector= new Vector3();

	/// <summary>
	/// Set by RotateTowards and used by MoveForSubstitute. MoveToWeapon and MoveTowardsTarget
	/// declare their own local target.
	/// </summary>
	Vector3 target;
	float distance;

	public bool shouldMoveTowardsWeapon;
	float distanceFromTarget;
	public Transform weaponTarget;

	public bool moveToOrigin;
	
	public bool moveTowardsPlayer;
	public float distanceFromPlayer;
	private GameObject player;

	public bool enableAfterDeath;
	public bool moveUp;
	public bool moveDown;
	public bool managePositions;
	public bool death_MoveToWeapon;
	public bool death_MoveToOrigin;

	/// <summary>
	/// upMoveSpeed drives MoveUp and gravitySpeed drives MoveDown, both in units per second.
	/// </summary>
	public float upMoveSpeed;
	public float gravitySpeed;
	float distanceFrom;

	public Animator anim;
	public GameObject death_Weapon;
	private CharacterController cController;

	// Use this for initialization
	void Start () {
		cController = GetComponent<CharacterController>();

		player = LevelManager.instance.player;
		// Arms the after-death chain so that it starts with the walk to the weapon once
		// enableAfterDeath turns on.
		managePositions = true;
		death_MoveToWeapon = true;
		
		// Copies AiAnimation's Animator, which that class assigns in its own Start.
		anim = AiAnimation.Share.animator;
	}
	
	// Update is called once per frame
	void Update () {
		if(moveTowardsPlayer){
			if(playerMovement._instance.distanceFromEnemy > 2.1f){
				MoveTowardsPlayer();
				// While chasing, the weapon, substitute and origin walks are switched off every
				// frame.
				shouldMoveTowardsWeapon = canMove = moveToOrigin = false;
			}else{
				moveTowardsPlayer = false;
				// On arrival the chase ends, LevelManager.Pin is called and the walk animation
				// stops.
				LevelManager.instance.Pin();
				AiAnimation.Share.Walk(0);
			}
		}else{
			// Both methods run every frame, and whichever sets Walk and Sprint last decides what
			// is shown.
			MoveForSubstitute();
			MoveTowardsTarget();
			if(enableAfterDeath){
				// Priority order: weapon/origin walk, then ladder placement, then climbing up,
				// then dropping down.
				if(death_MoveToWeapon || death_MoveToOrigin){
					MoveToWeapon();
				}else if(managePositions){
					AfterDeath();
				}else if(moveUp){
					MoveUp();
				}else if(moveDown){
					MoveDown();
				}
			}
		}
	}

	public void StartAfterDeath(){
		// The after-death sequence begins three seconds after this call.
		Invoke("Enable_AfterDeath",3f);
	}
	void Enable_AfterDeath(){
		enableAfterDeath = true;
		BoxCollider col = death_Weapon.GetComponent<BoxCollider>();
		Rigidbody rb = death_Weapon.GetComponent<Rigidbody>();
		PickItemManager pc = death_Weapon.GetComponent<PickItemManager>();
		// The weapon's Rigidbody, BoxCollider and PickItemManager are destroyed before the enemy
		// walks to it.
		Destroy(rb);
		Destroy(col);
		Destroy(pc);
	}
	void MoveToWeapon(){
		Vector3 target;
		if(death_MoveToWeapon){
			target = new Vector3(death_Weapon.transform.position.x, transform.position.y, death_Weapon.transform.position.z);
		}else if(death_MoveToOrigin){
			target = new Vector3(LevelManager.instance.ringOrigin.transform.position.x, 
			                              transform.position.y, 
			                              LevelManager.instance.ringOrigin.transform.position.z);
		}else{
			return;
		}
		distanceFrom = Vector3.Distance(transform.position, target);
		// Stops within 1 unit of the weapon or 0.8 units of the ring origin.
		if((death_MoveToWeapon && distanceFrom > 1f) || (death_MoveToOrigin && distanceFrom > 0.8f)){
			transform.LookAt(target);
			transform.localPosition += transform.forward * Time.deltaTime * movementSpeed;
			AiAnimation.Share.Walk(1);
			AiAnimation.Share.Sprint(false);
		}else{
			if(death_MoveToWeapon){
				AiWeaponController._instance.AssignToHand(death_Weapon);
				AiAnimation.Share.Walk(0);
				AiAnimation.Share.Sprint(false);

				// calledToEnable makes sure the three-second hand-off to the origin walk is
				// scheduled only once; calledToDisable does the same for the climb.
				if(!calledToEnable){
					Invoke("Enable_MoveToOrigin",3f);
					death_MoveToWeapon = false;
					calledToEnable = true;
				}
			}else if(death_MoveToOrigin){
				// On reaching the origin, AfterDeath hides the weapon and places the ladder.
				AfterDeath();
				AiAnimation.Share.Walk(0);
				AiAnimation.Share.Sprint(false);
				if(!calledToDisable){
					death_MoveToOrigin = false;
					Invoke("Enable_MovedToOrigin",3f);
					calledToDisable = true;
				}
			}
		}
	}

	void Enable_MoveToOrigin(){
		death_MoveToOrigin = true;
	}
	void Enable_MovedToOrigin(){
		death_MoveToWeapon = false;		
		// Starts the climb by setting moveUp and raising the Animator's Climb bool.
		moveUp = true;
		AiAnimation.Share.animator.SetBool("Climb",true);
	}
	void AfterDeath(){
		float distanceBeforeBackgroundChange = Vector3.Distance(transform.position,LevelManager.instance.ringOrigin.transform.position);
		// Acts only within 1 unit of the ring origin, then clears managePositions so it runs once.
		// The ladder moves to the origin's x and z at its own height and turns toward the enemy;
		// the enemy faces the ladder with a 10-degree x tilt.
		if(distanceBeforeBackgroundChange < 1f){

			death_Weapon.gameObject.SetActive(false);
			LevelManager.instance.ladder.gameObject.SetActive(true);

			Vector3 ladderPos = new Vector3(LevelManager.instance.ringOrigin.transform.position.x,
			                                LevelManager.instance.ladder.transform.position.y,
			                                LevelManager.instance.ringOrigin.transform.position.z);
			LevelManager.instance.ladder.transform.position = ladderPos;

			Vector3 lookAtLadder = new Vector3(transform.position.x, LevelManager.instance.ladder.transform.position.y, transform.position.z);
			LevelManager.instance.ladder.transform.LookAt(lookAtLadder);

			Vector3 follower = new Vector3(LevelManager.instance.ladder.transform.position.x,
			                               transform.position.y,
			                               LevelManager.instance.ladder.transform.position.z);
			transform.LookAt(follower);
			transform.localEulerAngles = new Vector3(10f,transform.localEulerAngles.y,transform.localEulerAngles.z);

			managePositions = false;
		}
	}
	void MoveUp(){
		// Climbs along local up with no stopping condition in this class.
		transform.localPosition += transform.up * Time.deltaTime * upMoveSpeed;
	}
	void MoveDown(){
		// Clears the climbing tilt and re-enables the CharacterController, then pulls down by
		// gravitySpeed per second until grounded.
		transform.localEulerAngles = new Vector3(0,transform.localEulerAngles.y,transform.localEulerAngles.z);

		if(cController == null){
			cController = GetComponent<CharacterController>();
		}
		if(!cController.enabled){
			cController.enabled = true;
		}
		if(!cController.isGrounded){
			cController.Move(Vector3.zero - (transform.up * gravitySpeed * Time.deltaTime));
		}
	}
	bool calledToEnable = false;
	bool calledToDisable = false;

	void MoveForSubstitute(){
		// Outside a substitution, this only zeroes Walk and Sprint each frame.
		if(!GameConstants.enemyInSubstitute){
			AiAnimation.Share.Walk(0);
			AiAnimation.Share.Sprint(false);
			return;
		}
		
		if(!canMove){
			transform.LookAt(target);
			if(shouldWait){
				AiAnimation.Share.Walk(0);
			}else{
				if(GameConstants.isEnemyGoingOut){
					AiAnimation.Share.Walk(0);
				}else if(!GameConstants.isEnemyGoingOut){
					//returning back in the substitute
					distance = Vector3.Distance(transform.position,target);				
					// Within 0.2 units the enemy stops and the joystick and action buttons come
					// back. Substitution ends only if target equals the ring origin, which Unity's
					// Vector3 operator == compares with a small tolerance.
					if(distance < 0.2f){
						AiAnimation.Share.Walk(0);
						AiAnimation.Share.Sprint(false);
						HUDMenu.Share.ShowJoystick();
						ActionSwipeListener.instance.ActionButtons.SetActive(true);
						if(target == LevelManager.instance.ringOrigin.transform.position){
							Debug.Log("Turned enemy not in substitute");
							GameConstants.enemyInSubstitute = false;
							AiScript.currentState = AiScript.EnemyState.idle;
							return;
						}
						return;
					}
					// Returning is shown through Sprint with Walk at 0, moving at sprintSpeed.
					transform.localPosition += transform.forward * Time.deltaTime * sprintSpeed;
					AiAnimation.Share.Walk(0);
					AiAnimation.Share.Sprint(true);
				}
			}
		}else{
			// Enemy_SelectedSubstitute is 1-based. The enemy faces the selected substitute, but
			// the distance is measured to enemySubstitutePlayer and walking stops within 1 unit.
			transform.LookAt(
				LevelManager.instance.Enemy_Substitutes[GameConstants.Enemy_SelectedSubstitute-1].transform.position
				);
			distance = Vector3.Distance(transform.position,LevelManager.instance.enemySubstitutePlayer.transform.position);
			if(distance > 1f){
				transform.localPosition += transform.forward * Time.deltaTime * movementSpeed;
				AiAnimation.Share.Walk(1);
			}
		}
	}
	public void RotateTowards(Vector3 position){
		// Only records the point; turning and moving happen in MoveForSubstitute.
		target = position;
	}
	void MoveTowardsTarget(){
		Vector3 target;
		// The weapon takes priority over the origin when both flags are set.
		if(shouldMoveTowardsWeapon){
			target = new Vector3(weaponTarget.position.x, transform.position.y, weaponTarget.position.z);
		}else if(moveToOrigin){
			target = new Vector3(LevelManager.instance.ringOrigin.transform.position.x, transform.position.y, LevelManager.instance.ringOrigin.transform.position.z);
		}else{
			return;
		}
		distanceFromTarget = Vector3.Distance(transform.position,target);
		// Thresholds are 1 unit for the weapon and 0.1 for the origin. AiScript's canAutoRotate is
		// off while walking and turned back on when the enemy arrives.
		if((shouldMoveTowardsWeapon && distanceFromTarget > 1f) || (moveToOrigin && distanceFromTarget > 0.1f)){
			if(AiScript.instance.canAutoRotate){
				AiScript.instance.canAutoRotate = false;
			}
			transform.LookAt(target);
			transform.localPosition += transform.forward * Time.deltaTime * sprintSpeed;
			AiAnimation.Share.Walk(0);
			AiAnimation.Share.Sprint(true);
		}else{
			if(!AiScript.instance.canAutoRotate){
				AiScript.instance.canAutoRotate = true;
			}
			if(shouldMoveTowardsWeapon){
				// Reaching the weapon triggers AiScript.AttackWithWeapon once, because
				// shouldMoveTowardsWeapon is cleared.
				AiScript.instance.AttackWithWeapon();
				shouldMoveTowardsWeapon = false;
				AiAnimation.Share.Walk(0);
				AiAnimation.Share.Sprint(false);
			}else if(moveToOrigin){
				moveToOrigin = false;
				// Reaching the origin also clears GameConstants.enemyGoingBack.
				GameConstants.enemyGoingBack = false;
				AiAnimation.Share.Walk(0);
				AiAnimation.Share.Sprint(false);
			}
		}
	}
	void MoveTowardsPlayer(){
		// Faces the player's transform directly, including its height, then sprints along forward.
		transform.LookAt(LevelManager.instance.player.transform);
		transform.localPosition += transform.forward * Time.deltaTime * sprintSpeed;
		AiAnimation.Share.Walk(0);
		AiAnimation.Share.Sprint(true);
	}
	
}
