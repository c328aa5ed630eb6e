/*
 * Counts cash pickups in daily challenge mode and briefly shows the count. enableNow adds one,
 * updates the label and slides cashBg into view, and a timed hideNow slides it back out.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashScript : MonoBehaviour {

	public static CashScript instance;
	public UILabel valueLabel;
	public int cashValue;
	public GameObject cashBg;
	// Use this for initialization
	void Start () {
		instance=this;
		if (GameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive(false);
		}
	}

	public void enableNow(){
		cashBg.SetActive(true);
		cashValue=cashValue+1;
		valueLabel.text=""+cashValue;
		iTween.MoveTo(cashBg, iTween.Hash("y"
		                                    , 0,"easetype", iTween.EaseType.easeInOutSine
		                                    , "time", 0.5f, "islocal",true));
		// hideNow starts three seconds after the 0.5 second slide-in begins, so the panel rests at
		// local y 0 for about 2.5 seconds before a one second slide down to y -200.
		Invoke("hideNow",3f);
	}

	void OnEnable(){
	
	}

	void hideNow(){
		iTween.MoveTo(cashBg, iTween.Hash("y"
		                            , -200,"easetype", iTween.EaseType.easeInOutSine
		                            , "time", 1f, "islocal",true));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
