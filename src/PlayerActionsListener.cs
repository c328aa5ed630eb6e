/*
 * Drives an Animator from held keys: each key sets a bool parameter named after an action and a
 * "BlendValue" float. The bool of the previously tracked action is cleared before the new one is
 * set. Each frame, the tracked action's bool is cleared once its state on layer 0 passes 80% of
 * its normalized time, which lets the state exit.
 */
using UnityEngine;

public class PlayerActionsListener : MonoBehaviour {

	private Animator animator;
	private string currentAnimation = string.Empty;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey stays true while a key is held, so the bools are cleared and set again every
		// frame; the if/else order gives A priority over the keys below it.
		if (Input.GetKey (KeyCode.A)) {
			stopAnimation(currentAnimation);
			currentAnimation = "attack";
			playAnimation(currentAnimation);
			// All four attack keys share the "attack" bool and differ only in blend position: 0,
			// 0.166, 0.333 and 0.5.
			animator.SetFloat("BlendValue",0f);
		} else if (Input.GetKey (KeyCode.S)) {
			stopAnimation(currentAnimation);
			currentAnimation = "attack";
			playAnimation(currentAnimation);
			animator.SetFloat("BlendValue",0.166f);
		} 
		else if (Input.GetKey (KeyCode.Z)) {
			stopAnimation(currentAnimation);
			currentAnimation = "attack";
			playAnimation(currentAnimation);
			animator.SetFloat("BlendValue",0.333f);
		} 
		else if (Input.GetKey (KeyCode.X)) {
			stopAnimation(currentAnimation);
			currentAnimation = "attack";
			playAnimation(currentAnimation);
			animator.SetFloat("BlendValue",0.5f);
		} else if (Input.GetKey (KeyCode.Space)){
			stopAnimation(currentAnimation);
			currentAnimation = "impact";
			playAnimation(currentAnimation);
			animator.SetFloat("BlendValue",0.66f);
		}else if (Input.GetKey (KeyCode.D)){
			stopAnimation(currentAnimation);
			currentAnimation = "dodge";
			playAnimation(currentAnimation);
			animator.SetFloat("BlendValue",0.66f);
		}else if (Input.GetKey (KeyCode.M)){
			stopAnimation(currentAnimation);
			// "death" isn't stored in currentAnimation, so the 80% check below never clears its
			// bool.
			playAnimation("death");
		}
		
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo (0);
		// normalizedTime 0.8 means 80% of the first loop; the check applies only when the current
		// state's name matches the tracked action.
		if (stateInfo.IsName (currentAnimation) && stateInfo.normalizedTime > 0.8f) {
			stopAnimation(currentAnimation);
		}
	}

	private void playAnimation(string name){
		animator.SetBool (name, true);
	}
	private void stopAnimation(string name){
		animator.SetBool (name, false);
	}
}
