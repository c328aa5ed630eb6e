/*
 * Fills a player stats panel: it reloads the gym values, shows stamina, defence and strength on
 * sliders and labels, and shows the share of matches won as a percentage. Start and LoadGymValues
 * run the same refresh, so LoadGymValues can be called again after the stats change. The two
 * button handlers set the menu substate, spawn the next menu and destroy this menu's root object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupMyPlayerValues : MonoBehaviour {

	public UILabel playerName;
	public UILabel enemyName;

	public UISprite playerNationality;
	public UISprite enemyFlag;

	public UISlider PlayerStamina;
	public UISlider PlayerDefence;
	public UISlider PlayerStrength;
	public UISlider teamAverageSkills;
	public UILabel PlayerStaminaVal;
	public UILabel PlayerDefenceVal;
	public UILabel PlayerStrengthVal;
	public UILabel percentageSliderLabel;
	public UISlider progressSlider;
	
	private float winPercentage;
	public static SetupMyPlayerValues share;

	// Use this for initialization
	void Start () {
		// Only the first instance becomes share, but later ones still run their own refresh.
		if(SetupMyPlayerValues.share==null)
		{
			SetupMyPlayerValues.share=this;
		}
		GameConstants.LoadAllGymValues();
		
		if(playerName!=null)
		{
			playerName.text=""+GameConstants.getPlayerName();
		}
		
		// Stats are divided by 100 to fit the 0 to 1 slider range, so a stamina of 45 puts the
		// slider at 0.45 and the label at 45.
		PlayerStamina.value=GameConstants.PLAYER_STAMINA_VALUE/100f;
		PlayerStaminaVal.text=""+(GameConstants.PLAYER_STAMINA_VALUE).ToString("f0");

		PlayerDefence.value=GameConstants.PLAYER_DEFENCE_VALUE/100f;
		PlayerDefenceVal.text=""+(GameConstants.PLAYER_DEFENCE_VALUE).ToString("f0");

		PlayerStrength.value=GameConstants.PLAYER_STRENGTH_VALUE/100f;
		PlayerStrengthVal.text=""+(GameConstants.PLAYER_STRENGTH_VALUE).ToString("f0");

		float win=GameConstants.totalNumberOfMatchesWon();
		float total = GameConstants.totalNumberOfMatchesPlayed();
		// Checking for a zero total avoids dividing by zero. With 3 wins out of 4 played, the
		// panel shows 75% and the slider sits at 0.75.
		if(total <= 0){
			winPercentage=0;
			progressSlider.value=winPercentage/100f;
			percentageSliderLabel.text=winPercentage.ToString("f0")+"%";
		}else{
			winPercentage=(win/total)*100f;
			percentageSliderLabel.text=winPercentage.ToString("f0")+"%";
			progressSlider.value=winPercentage/100f;
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void LoadGymValues(){

		GameConstants.LoadAllGymValues();
		
		PlayerStamina.value=GameConstants.PLAYER_STAMINA_VALUE/100f;
		// Unlike Start, these labels skip the f0 format and use the value's default text.
		PlayerStaminaVal.text=""+(GameConstants.PLAYER_STAMINA_VALUE);

		PlayerDefence.value=GameConstants.PLAYER_DEFENCE_VALUE/100f;
		PlayerDefenceVal.text=""+(GameConstants.PLAYER_DEFENCE_VALUE);

		PlayerStrength.value=GameConstants.PLAYER_STRENGTH_VALUE/100f;
		PlayerStrengthVal.text=""+(GameConstants.PLAYER_STRENGTH_VALUE);

		
		float win=GameConstants.totalNumberOfMatchesWon();
		float total = GameConstants.totalNumberOfMatchesPlayed();
		if(total <= 0){
			winPercentage=0;
			progressSlider.value=winPercentage/100f;
			percentageSliderLabel.text=winPercentage.ToString("f0")+"%";
		}else{
			winPercentage=(win/total)*100f;
			percentageSliderLabel.text=winPercentage.ToString("f0")+"%";
			progressSlider.value=winPercentage/100f;
		}
	}

	public void playerGymButton(){
		// The substate depends on which menu is open: the customise menu leads to CUSTOM_PLAYER
		// and any other menu leads to VERSUS.
		if (MenuManager.state == MenuManager.MenuState.CUSTOMIZE_MENU) {
			MenuManager.subState = MenuManager.SubMenuState.CUSTOM_PLAYER;
		} else {
			MenuManager.subState = MenuManager.SubMenuState.VERSUS;
		}
		ManagerConstants.managerAdvice = "you can replace tired player with fresh wrestler";
		Instantiate (PrefabsContainer.instance.PlayerLineUpMenu);
		Destroy (transform.root.gameObject);
	}

	public void editPlayerButton(){
		MenuManager.subState = MenuManager.SubMenuState.VERSUS;
		Instantiate (PrefabsContainer.instance.PlayerSelectionMenuPrefab);
		Destroy (transform.root.gameObject);
	}
	
}
