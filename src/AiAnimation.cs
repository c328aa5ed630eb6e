/*
 * Drives the enemy's Animator by setting named bool and float parameters when other scripts call
 * in, and reports whether its attack or impact flags are raised. The static Share reference is set
 * in Awake and gives other scripts, such as AiMovement, a single entry point. Start takes the
 * Animator from the first LevelManager enemy outside tutorial mode, or from a child in tutorial
 * mode, and caches the current player's playerAnimation. Most play methods follow the same steps:
 * clear the bool named by currentAnimation, record a new name, set a blend value, then raise the
 * new bool. Update samples the base-layer state each frame, and the IsName guards read that
 * sample.
 */
using UnityEngine;
using System.Collections;

public class AiAnimation : MonoBehaviour {

	/// <summary>
	/// Set only by Dead(). Once it is true, Impact no longer starts ImpactAnimation and Block does
	/// nothing.
	/// </summary>
	bool isDead;
	public bool walking;
	/// <summary>
	/// Written by Impact and copied once at the start of ImpactAnimation.
	/// </summary>
	int impactType;

	public AudioClip attackDodged,
	recievedLeftPunch,
	recievedRightPunch;

	public Animator animator;
	AnimatorStateInfo animationState;
	playerAnimation playerAnimationScript;
	float finishTime;
	
	/// <summary>
	/// Holds the name of the Animator bool raised most recently, so the next play method can clear
	/// it with stopAnimation(currentAnimation).
	/// </summary>
	public string currentAnimation;
	
	public bool canWalk = true;

	/// <summary>
	/// AiMovement copies Share.animator in its own Start, and that value is only filled once this
	/// Start has run.
	/// </summary>
	public static AiAnimation Share;

	bool delayComboEnd;
	float waitAfterCombo;
	float waitDone;

	public void Awake(){
		Share = this;
	}

	// Use this for initialization
	public void Start () {
		waitAfterCombo = 1;
		// Outside the tutorial, the Animator comes from LevelManager's first enemy rather than
		// from this object's children.
		if(GameConstants.mode != GameConstants.GameMode.TUTORIAL){
			animator = LevelManager.instance.Enemies[0].GetComponent<Animator>();
			animator.avatar = LevelManager.instance.Enemies[0].GetComponent<Animator>().avatar;
		}else{
			animator = GetComponentInChildren<Animator>();
			animator.avatar = GetComponentInChildren<Animator>().avatar;
		}
		playerAnimationScript = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
	}
	void OnEnable(){
		// Clears the entry bool one second after each enable.
		Invoke("stopEntry",1f);
	}

	public void changeScriptReferenceForSecondaryPlayer(){
		// Block reads this reference, so it has to be rebound whenever LevelManager switches
		// currentPlayer.
		playerAnimationScript = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
		Debug.Log("change script refernce updated...");
	}
	public bool waitingForAttack;
	/// <summary>
	/// Waits wait minus 0.05 s before clearing attack and returning AiScript to idle. For example,
	/// a wait of 1.0 resumes after 0.95 s.
	/// </summary>
	public IEnumerator WaitForAttack(float wait){
		
		float offset = 0.05f;
		
		yield return new WaitForSeconds(wait-offset);
		
		animator.SetBool("attack",false);
		AiScript.currentState = AiScript.EnemyState.idle;
		
		waitingForAttack = false;
	}
	public bool waitingForImpact;
	/// <summary>
	/// Uses the same 0.05 s lead as WaitForAttack, and clears both impact and GetUp.
	/// </summary>
	public IEnumerator WaitForImpact(float wait){		
		float offset = 0.05f;		
		yield return new WaitForSeconds(wait-offset);		
		animator.SetBool("impact",false);
		animator.SetBool("GetUp",false);
		AiScript.currentState = AiScript.EnemyState.idle;
		
		waitingForImpact = false;
	}
	
	// Update is called once per frame
	public void Update () {
		// Sampled every frame, so the IsName checks in the play methods see the current layer-0
		// state.
		animationState = animator.GetCurrentAnimatorStateInfo(0);
		if(death){
			// While death is set, BlendValue and postMatch are reapplied every frame.
			animator.SetFloat("BlendValue",deathBlendValue);
			playAnimation("postMatch");
		}
	}
	
	public bool gettingUp;
	/// <summary>
	/// Clears GetUp now and again 0.5 s later through StopGetUpAnimation, which also resets
	/// gettingUp.
	/// </summary>
	public void stopGetUp(){
		stopAnimation("GetUp");
			Invoke("StopGetUpAnimation",0.5f);
	}
	public void StopGetUpAnimation(){
		stopAnimation("GetUp");
		gettingUp = false;
	}
	
	//Walking starts here
	public void Sprint(bool sp){
		// The Sprint parameter is 2 while sprinting and 1 otherwise.
		if(sp){
			animator.SetFloat("Sprint",2);
		}else{
			animator.SetFloat("Sprint",1);
		}
	}
	public void Walk(float w){
		// After Walk_Stop and until Walk_Start, any requested walk value is forced to 0.
		if(canWalk){
			animator.SetFloat("Walk",w);
		}else{
			animator.SetFloat("Walk",0f);
		}
	}
	public void Walk_Stop(){
		canWalk = false;
		animator.SetFloat("Walk",0f);
	}
	public void Walk_Start(){
		canWalk = true;
	}
	//Walking ends here
	
	public void stopEntry(){
		animator.SetBool("entry",false);
	}	
	private void playAnimation(string name){
		animator.SetBool(name,true);
	}
	public void stopAnimation(string name){
		// While an enemy combo is running, the attack bool stays raised no matter who asks to stop
		// it.
		if(name == "attack" && GameConstants.EnemyComboStatus){
			return;
		}
		animator.SetBool(name,false);
	}

	public void stopAllAnimations(){
	}
	public void playDeathAnimation(){
		// Stopping the coroutines first keeps a pending WaitForAttack, WaitForImpact or
		// ImpactAnimation from changing parameters after death. Disabling the component at the end
		// also stops Update.
		StopAllCoroutines();
		animator.SetBool("death",true);		
		GameObject.FindGameObjectWithTag("SoundEffectManager").SendMessage("playPlayerDeathSound");
		animator.SetFloat("DeathValue",deathBlendValue);
		this.enabled = false;
	}
	public void playNonCombatAnimations(){
		// Does nothing while the enemy is breathing. When walking, the sign of the controller's z
		// velocity picks BlendValue 0.8 for negative or 0.6 for positive on the idle bool.
		if(AiScript.enemyCurrentState != AiScript.enemyState.breathing){
			if(walking){
				CharacterController controller  = GetComponent<CharacterController>();
				if(controller.velocity.z < 0){
					currentAnimation = "idle";				
					animator.SetFloat("BlendValue",0.8f);
					playAnimation(currentAnimation);
				}else if(controller.velocity.z > 0){
					currentAnimation = "idle";
					animator.SetFloat("BlendValue",0.6f);
					playAnimation(currentAnimation);
				}else{
					playIdleAnimation();
				}
			}else{
				playIdleAnimation();
			}
		}
	}
	public void playRoundBreakAnimation(){
		if(GameConstants.enemyLife <= 0){
			return;
		}
		// The IsName guard keeps repeated calls from restarting a walk that is already playing.
		// Dodge is cleared along with the current animation.
		if(animationState.IsName("walking")){
			return;
		}
		stopAnimation(currentAnimation);
		stopAnimation("dodge");
		currentAnimation = "walking";
		playAnimation("walking");
		animator.SetFloat("BlendValue",1);
		playAnimation(currentAnimation);
	}
	public void tauntAnimation(){
		if(GameConstants.enemyLife <= 0){
			return;
		}
		// Taunt uses BlendValue 0 on the taunt bool.
		if(animationState.IsName("taunt")){
			return;
		}
		stopAnimation(currentAnimation);
		currentAnimation = "taunt";
		playAnimation(currentAnimation);
		animator.SetFloat("BlendValue",0);
		playAnimation(currentAnimation);
	}
	public void playWarmUpAnimation(){
		if(GameConstants.enemyLife <= 0){
			return;
		}
		// The previous animation is not cleared here before entry is raised.
		if(animationState.IsName("entry")){
			return;
		}
		
		currentAnimation = "entry";
		playAnimation(currentAnimation);
		animator.SetFloat("BlendValue",1f);
		playAnimation(currentAnimation);
	}
	public void playRoundVictoryAnimation(){
		if(GameConstants.enemyLife <= 0){
			return;
		}
		if(animationState.IsName("round_victory")){
			return;
		}
		if(GameConstants.enemyLife <= 0){
			return;
		}
		stopAnimation(currentAnimation);		
		// Victory and defeat share the postMatch bool and differ only by BlendValue, 0 here and
		// 0.5 in playRoundDefeatAnimation.
		animator.SetFloat("BlendValue",0);
		playAnimation("postMatch");
	}
	public void playRoundDefeatAnimation(){
		if(GameConstants.enemyLife <= 0){
			return;
		}
		if(animationState.IsName("round_defeated")){
			return;
		}
		if(GameConstants.enemyLife <= 0){
			return;
		}
		stopAnimation(currentAnimation);
		animator.SetFloat("BlendValue",0.5f);
		playAnimation("postMatch");
	}

	public void playIdleAnimation(){
	}
	public void resetAnimation(){
		//only stop specific animations
		if(animationState.IsName("walking") || animationState.IsName("entry")){
			stopAnimation("walking");
			stopAnimation("entry");
			GetComponent<AiScript>().timeForNextAttack = 3;	
		}
	}
	public void Hit(int attackType){
		if(GameConstants.enemyLife <= 0){
			return;
		}
		stopAnimation("idle");
		stopAnimation("walking");
		stopAnimation("dodge");
		stopAnimation(currentAnimation);
		// attackType becomes the AttackBlend float, so the Animator picks the punch variant; a
		// value of 3, for example, sets AttackBlend to 3.0.
		animator.SetFloat("AttackBlend",attackType);
		playAnimation("attack");
		
		currentAnimation = "attack";
		
		// Consumes the enemyCalledTheAttack flag once the attack has been raised.
		if(GameConstants.enemyCalledTheAttack){
			GameConstants.enemyCalledTheAttack = false;
		}
	}
	private void stopCurrentAnimation(){
		stopAnimation(currentAnimation);
	}
	public void Impact(int hitType){
		if(GameConstants.enemyLife <= 0){
			return;
		}
		// Hits that land during an enemy combo are ignored.
		if(GameConstants.EnemyComboStatus){
			return;
		}
		impactType = hitType;
		if(!isDead){
			// The handle is kept so that StopImpact can cancel this run.
			impactCoroutine = StartCoroutine(ImpactAnimation());
		}
	}
	public void StopImpact(){
		if(impactCoroutine != null){
			StopCoroutine(impactCoroutine);
		}
	}
	public bool HitDamage = false;
	public float causedDamage;
	private Coroutine impactCoroutine;
	bool impactStarted = false;
	/// <summary>
	/// Type 7 waits 0.6 s and other types below 11 wait 0.25 s before reacting. Types above 29
	/// raise GetUp first, and type 33 adds a 0.6 s wait. For example, type 33 skips the first wait,
	/// raises GetUp, waits 0.6 s, then sets ImpactBlend to 33 and raises impact.
	/// </summary>
	public IEnumerator ImpactAnimation(){
		AiScript.currentState = AiScript.EnemyState.impact;
		
		impactStarted = true;
		// Copied so that a later Impact call changing impactType during the waits does not affect
		// this run.
		int impactNo = impactType;

		if(impactType < 11){
			if(impactType == 7){
				yield return new WaitForSeconds(0.6f);
			}else{
				yield return new WaitForSeconds(0.25f);
			}
		}
		if(impactNo > 29){			
			animator.SetBool("GetUp",true);
			if(impactNo == 33){
				yield return new WaitForSeconds(0.6f);
			}
		}
		
		// Set to true here and never cleared in this class.
		HitDamage = true;
		animator.SetFloat("ImpactBlend",impactNo);
		currentAnimation = "impact";
		animator.SetBool(currentAnimation,true);
		yield return new WaitForSeconds(0.25f);		
		if(impactNo >= 8){
			impactNo = Random.Range(5,7);
		}else{
			impactNo = 5;
		}
		
		impactStarted = false;
	}
	public void Block(string hitType){
		if(GameConstants.enemyLife <= 0){
			return;
		}
		// Only dodges while alive and while the player is in a punch animation.
		if(!isDead && playerAnimationScript.isPlayingPunchAnimation()){
			if(GameConstants.isSoundOn()){
				((AudioSource)GetComponent("AudioSource")).PlayOneShot(attackDodged);
			}
			// The string comparisons are case-sensitive. jab maps to 2, cross to 1, both uppercuts
			// and double_punch to 0, hook_left to 4 and hook_Right to 5; any other name keeps the
			// previous BlendValue.
			if(hitType == "jab"){
				animator.SetFloat("BlendValue",2);
			}
			if(hitType == "cross"){
				animator.SetFloat("BlendValue",1);
			}
			if(hitType == "uppercutleft"){
				animator.SetFloat("BlendValue",0);
			}
			if(hitType == "uppercutright"){
				animator.SetFloat("BlendValue",0);
			}
			if(hitType == "hook_left"){
				animator.SetFloat("BlendValue",4);
			}
			if(hitType == "hook_Right"){
				animator.SetFloat("BlendValue",5);
			}
			if(hitType == "double_punch"){
				animator.SetFloat("BlendValue",0);
			}
			if(hitType == "Combo_Punch"){
			}
			
			stopAnimation(currentAnimation);
			currentAnimation = "dodge";			
			animator.SetBool(currentAnimation,true);
		}
	}
	
	public void playVictoryAnimation(){
		if(GameConstants.enemyLife <= 0){
			return;
		}
		if(animationState.IsName("round_victory")){
			return;
		}
		if(GameConstants.enemyLife <= 0){
			return;
		}
		stopAnimation(currentAnimation);
		// Unlike the round variants, this sets the PostMatch float instead of BlendValue.
		animator.SetFloat("PostMatch",1);
		playAnimation("postMatch");
	}
	
	public void Covered(){
	}
	
	public void Uncovered(){
	}
	
	public void Dead(){
		isDead = true;
	}

	public bool isPlayingPunchAnimation(){
		// Reads the enemy at index Enemy_CurrentActive minus 1, so that counter is 1-based. This
		// Animator can differ from the animator field.
		Animator animator	= LevelManager.instance.Enemies[GameConstants.Enemy_CurrentActive-1].GetComponent<Animator>();
		return animator.GetBool("attack");
	}
	public bool isPlayingImpactAnimation(){
		Animator animator	= LevelManager.instance.Enemies[GameConstants.Enemy_CurrentActive-1].GetComponent<Animator>();
		return animator.GetBool("impact");
	}
	void punchEffects(int effect){
		// Loads the prefab named Effects/HitEffect followed by the effect number (effect 2 gives
		// Effects/HitEffect2) and places it 2.5 units above this object.
		GameObject s = (GameObject)Instantiate(Resources.Load("Effects/HitEffect"+effect));
		s.transform.position = new Vector3(transform.position.x,transform.position.y+2.5f,transform.position.z);
	}

	//Death animation variables
	bool death;
	/// <summary>
	/// Fed into BlendValue in Update and into DeathValue in playDeathAnimation.
	/// </summary>
	float deathBlendValue = 0;
}
