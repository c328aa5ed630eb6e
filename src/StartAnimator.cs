using UnityEngine;

public class StartAnimator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Holding A enables the Animator. Nothing in this class disables it again.
		if(Input.GetKey(KeyCode.A))
		{
			this.GetComponent<Animator>().enabled =true;
		}
	}
	public static void callAttackMethod()
	{
	
	}
}
