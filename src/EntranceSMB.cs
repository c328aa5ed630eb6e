/*
 * Sets a random entrance blend on state entry, with helpers that count five seconds and then
 * switch to walking with a new blend.
 */
using UnityEngine;

public class EntranceSMB : StateMachineBehaviour 
{

	private Animator anim;
	private float timeStarted ;
	private bool countStarted;
	private float myTime;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		int minValue = 0;
		int maxValue = 6;

		// The integer overload excludes its upper bound, so adding 1 gives values 0 to 6.
		int randomValue = Random.Range(minValue , maxValue+1);
		animator.SetFloat("BlendValue",randomValue);

	}

	void CountTime()
	{
		timeStarted=Time.timeSinceLevelLoad;
		myTime+=Time.deltaTime;
		if(myTime>5)
		{
			ChangeState();
		}
	}

	void ChangeState()
	{
		anim.SetBool("Walking" , true);

		int minValue = 0;
		int maxValue = 2;

		// This picks 0 or 1, since the upper bound 2 is excluded.
		int randomValue = Random.Range(minValue , maxValue);
		anim.SetFloat("BlendValue",randomValue);

	}
}
