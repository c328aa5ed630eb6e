using UnityEngine;

public class GUIScript : MonoBehaviour {

	public Animator[] player;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI(){
		// Both buttons are anchored to the screen bottom: Attack sits 150 px up and reset 200 px
		// up, each 50 px tall.
		if(GUI.Button(new Rect(100,Screen.height-150,Screen.width-400,50),"Attack")){
			player[0].GetComponent<Animator>().enabled =true;
			player[1].GetComponent<Animator>().enabled =true;
		}
		
		if(GUI.Button(new Rect(100,Screen.height-200,Screen.width-400,50),"reset")){
			Application.LoadLevel("testttt");
		}
	}
}
