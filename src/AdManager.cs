using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows ads as AdConstants.currentState asks. Lives on the object tagged "UI".
/// </summary>
public class AdManager : MonoBehaviour {

	public void ChangeState()
	{
		if(AdConstants.currentState == AdConstants.States.OnRewarded)
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		}
	}

	/// <summary>
	/// Only a fully watched video earns the reward.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		if(result == ShowResult.Finished && GameConstants.rewardCurrentState == GameConstants.AdRewardStates.MapLevel)
		{
			WatchVideo.instance.OnVideoComplete();
		}
	}
}
