/*
 * Enables a daily challenge button once a full day has passed since the stored play date. Start
 * disables the button and has dayCheck load the dates from PlayerPrefs. LateUpdate then re-checks
 * the current time every frame, either unlocking the button or greying it out with a countdown.
 * Pressing the button stores the current time as the new play date and opens the versus menu.
 */
using UnityEngine;
using System;

public class DailyChallengeScript : MonoBehaviour 
{
	public GameObject dailyChallengeButton;
	private bool challengeAccepted;

	private string 	stringDate;
	private string 	stringNextDate;
	private DateTime nextDate;
	private DateTime oldDate ;
	private DateTime newDate ;
	public UILabel remainingTime;
	
	/// <summary>
	/// A static flag set elsewhere asks for a reset; clearing it here makes the reset run once,
	/// before Start reads the date.
	/// </summary>
	void Awake()
	{
		if(SelectEnemyPlayerScript.resetDailyChallenge)
		{
			resetDailyChallenge();	
			SelectEnemyPlayerScript.resetDailyChallenge = false;
		}
	}
	void Start()
	{
		dailyChallengeButton.GetComponent<BoxCollider>().enabled = false;
		dayCheck();
	}

	void Update ()
	{
	
	}
	public void dayCheck()
	{


		stringDate = PlayerPrefs.GetString("PlayDate" , "01/01/2000 00:00:00");
		stringNextDate = PlayerPrefs.GetString("NextDate" , DateTime.Parse(stringDate).AddDays(1).ToString());
		nextDate = DateTime.Parse(stringNextDate);

		oldDate = DateTime.Parse(stringDate);

	}

	public void LateUpdate()
	{
		newDate = DateTime.Now;

			// Days counts whole days only, so 23 h 59 m after the play date still gives 0 and
			// keeps the button locked.
			if(newDate.Subtract(oldDate).Days >= 1)
			{
				dailyChallengeButton.GetComponent<BoxCollider>().enabled = true;
				dailyChallengeButton.GetComponent<UIButton>().defaultColor=  Color.white;
				remainingTime.text = "new challenge available";
			}
			else
			{
				TimeSpan difference = nextDate.Subtract(DateTime.Now);
				dailyChallengeButton.GetComponent<BoxCollider>().enabled = false;
				dailyChallengeButton.GetComponent<UIButton>().defaultColor=  Color.grey;
				// The fields are not zero-padded: 5 h 3 m 9 s shows as 5:3:9.
				remainingTime.text  = "Time Left: " + difference.Hours.ToString("f0") + ":" + difference.Minutes.ToString("f0") + ":" + difference.Seconds.ToString("f0");
			}
	}
	public void playDailyChallengeButton()
	{

		challengeAccepted = true;

		if(challengeAccepted)
		{
			// newDate holds the time read in the most recent LateUpdate.
			string stringNewdate = Convert.ToString(newDate);
			PlayerPrefs.SetString("PlayDate",stringNewdate);
			remainingTime.text = "Challenge Accepted...";
		}

		GameConstants.mode = GameConstants.GameMode.DAILY_CHALLENGE;
		// The integer Random.Range excludes its upper bound, so both teams are drawn from 1 to 9.
		ControllerScript.team2   = UnityEngine.Random.Range(1, 10);
		ControllerScript.secTeam2=UnityEngine.Random.Range(1, 10);
		Instantiate (PrefabsContainer.instance.VersusMenuPrefab);

		Destroy(transform.root.gameObject);
	}
	public void resetDailyChallenge()
	{
		PlayerPrefs.SetString("PlayDate","01/01/2000 00:00:00");
		Debug.Log("challenge reset...");
	}
}
