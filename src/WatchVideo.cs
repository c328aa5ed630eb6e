/*
 * Runs a watch-video button on the level map. A click hands control to the AdManager in the
 * rewarded state, and OnVideoComplete completes the tracked level. Start finds that level by
 * scanning for the last unlocked one.
 */
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class WatchVideo : MonoBehaviour
{
	private static IMapProgressManager _mapProgressManager = new PlayerPrefsMapProgressManager();
	public static int currentLevelNumber;
	public static WatchVideo instance;
	void Awake(){
		if(instance == null){
			instance=this;
		}
	}

	void Start(){
		CheckUnlockedLevel();
	}

	void Update(){
	}
	
	public void OnMouseDown()
	{
		Debug.Log("Watch video button clicked");
		GameConstants.rewardCurrentState = GameConstants.AdRewardStates.MapLevel;
		GameObject uiManager =GameObject.FindGameObjectWithTag("UI");
		if(uiManager!=null){
			AdConstants.currentState=AdConstants.States.OnRewarded;
			uiManager.GetComponent<AdManager>().ChangeState();
		}
	}

	public void OnVideoComplete()
	{
		Debug.Log("Video completed: Unlock Level");
		LevelsMap.CompleteLevel(currentLevelNumber, 3);
		gameObject.SetActive(false);
	}

	public static void CheckUnlockedLevel(){
		// Walks upward until it reaches the first locked level. If level 1 has no stars, level 2
		// is locked and currentLevelNumber ends at 1.
		for(int i=0;;i++){
			if(IsLevelLocked(i)==false){
				currentLevelNumber=i;
			}else{
				break;
			}
		}
	}

	public static bool IsLevelLocked(int number)
	{
		// Levels 0 and 1 are never locked. A higher level is locked while the level before it has
		// zero stars.
		return number > 1 && _mapProgressManager.LoadLevelStarsCount(number - 1) == 0;
	}
}
