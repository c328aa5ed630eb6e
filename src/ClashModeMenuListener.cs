/*
 * Builds the clash bracket screen from sixteen teams: row 0 is the player's selected lineup, and
 * rows 1 to 15 are AI lineups that are generated once and then reread from PlayerPrefs. Start
 * always draws the first round, then each later stage whose match number has been reached. Each
 * stage also passes the next opponent to GameConstants.SetSelectedEnemy, so the last stage drawn
 * decides the opponent. Once matchNumber reaches totalMatches, the champion is shown and the next
 * button is removed. The buttons lead back to the main menu, to the versus menu after a win, or to
 * a reset dialog after a loss.
 */
using UnityEngine;
using System.Collections;

public class ClashModeMenuListener : MonoBehaviour
{
		
		public GameObject[] S16;
		public GameObject[] qualifiers;
		public GameObject[] semiFinalist;
		public GameObject[] Finalist;
		public GameObject Winner;
		public UILabel WinnerLabel;
		string opponentTeam;
		public GameObject nextBtn;
		int[]  primaryPlayers;
		int[]  secondaryPlayers;
		private GameObject headerMenu;
		
		/// <summary>
		/// Row 0 is the player's lineup, rows 1 to 15 are AI lineups, and each column holds a
		/// player id used to build the "w_" sprite names.
		/// </summary>
		public int [,] myTeams = new int[16,GameConstants.TotalPlayers];
		/// <summary>
		/// Rows of myTeams shown in the eight qualifier slots; slot 0 is then repainted from the
		/// last result, and entry 1 (team 2) becomes the opponent at this stage.
		/// </summary>
		private int[] randomTop8Array1 = new int[]{0,2,5,6,9,10,13,14};
	
		/// <summary>
		/// Rows for the four semifinal slots; entry 1 (team 6) becomes the opponent at this stage.
		/// </summary>
		private int[] randomTop4Array1 = new int[] {0,6,9,14};
	
		
	
		// Use this for initialization
		void Start ()
		{
				// An object tagged "Headermenu" must exist, because a null result would make
				// SetActive throw.
				headerMenu = GameObject.FindGameObjectWithTag("Headermenu");
				headerMenu.SetActive(false);
				MenuManager.state = MenuManager.MenuState.CLASH_MENU;
		
		
				GameConstants.mode =GameConstants.GameMode.CLASHMODE;
				ClashConstants.clashLoadtournamentStaticVariablesValue();
		
				for(int i=0;i<GameConstants.TotalPlayers;i++){
						myTeams[0,i] = GameConstants.GetSelectedPlayer(i);
				}
				// A missing key reads as 0, so the AI teams are generated on the first visit, and
				// the value 2 then marks them as stored.
				if(PlayerPrefs.GetInt("ClashModeStarted") != 2){

						SelectEnemyPlayers ();
						PlayerPrefs.SetInt ("ClashModeStarted", 2);
						PlayerPrefs.Save ();
				}else{
						// Reads back the "ClashPlayers_i_j" keys written by SelectEnemyPlayers.
						for (int i=1;i<16;i++) {
								for(int j=0;j<GameConstants.TotalPlayers;j++){
										myTeams[i,j] = PlayerPrefs.GetInt("ClashPlayers_"+i+"_"+ j);
								}
						}
				}
		
				super16 ();
		
				Debug.Log(ClashConstants.matchNumber);
				// The stages add up: with matchNumber 2, super16, super8 and super4 all run, and
				// super4's opponent (team 6) is the one that stays set.
				if(ClashConstants.matchNumber>=1)
				{
						super8();
				}
				if(ClashConstants.matchNumber>=2)
				{
						super4();
				}
				if(ClashConstants.matchNumber>=3)
				{
						finalContender();
				}
				// When wcknockoutMatch is 0, lastMatchWinbyMe is set to true and wcSaveWinningTeam
				// is called.
				GameConstants.wcLoadWinningTeam();
				if(GameConstants.wcknockoutMatch == 0)
				{
						ClashConstants.lastMatchWinbyMe = true;
						GameConstants.wcSaveWinningTeam();
				}
				ControllerScript.team1 = GameConstants.mySelectedTeam;
				// This reload sets lastMatchWinbyMe again from "ClashWinner", so the assignment
				// above doesn't carry into the winner display below.
				ClashConstants.clashLoadtournamentStaticVariablesValue ();
	
				// After a final win the player's lineup is shown as champion; otherwise team 14's
				// lineup is shown.
				if(ClashConstants.matchNumber >= ClashConstants.totalMatches){
						if(ClashConstants.lastMatchWinbyMe){
								for(int i=0;i<GameConstants.TotalPlayers;i++){
										Winner.transform.GetChild(i).gameObject.GetComponent<UISprite>().spriteName="w_"+GameConstants.GetSelectedPlayer(i);
										Winner.transform.GetChild(i).gameObject.GetComponent<UISprite>().color = Color.white;
								}
						}else{
								for(int i=0;i<GameConstants.TotalPlayers;i++){
										Winner.transform.GetChild(i).gameObject.GetComponent<UISprite>().spriteName="w_"+myTeams[14,i];
										Winner.transform.GetChild(i).gameObject.GetComponent<UISprite>().color = Color.white;
								}
						}
						if(ClashConstants.lastMatchWinbyMe){
								WinnerLabel.text = "YOU";
						}else{
								WinnerLabel.text = "AI";
						}
						// Removing the next button stops any further match from being started
						// after the tournament ends.
						Destroy(nextBtn);
				}
		}
	
		/// <summary>
		/// Checks only against the player's lineup, so AI teams may share ids with one another.
		/// </summary>
		bool IsPlayerValid(int p){
	
				for(int i =0;i <GameConstants.TotalPlayers ; i++){
						if(p == GameConstants.GetSelectedPlayer(i))
								return false;
				}
		
				return true;
		}
		int GenerateNewPlayerNumber(){
				// The integer Random.Range excludes its maximum, so ids run from 1 to 18.
				int p =  Random.Range(1,19);
				while (!IsPlayerValid(p))
						p = Random.Range(1,19);
	
				return p;
		}
		/// <summary>
		/// Each AI slot is drawn at random and redrawn while it collides with the player's lineup,
		/// then saved under "ClashPlayers_i_j", with PlayerPrefs flushed after every row.
		/// </summary>
		void SelectEnemyPlayers(){
				for (int i=1;i<16;i++) {
						for(int j=0;j<GameConstants.TotalPlayers;j++){
								int p = Random.Range(1,19);
								if(!IsPlayerValid(p))
										myTeams[i,j] = GenerateNewPlayerNumber();
								else
										myTeams[i,j] = p;
				
								PlayerPrefs.SetInt("ClashPlayers_"+i+"_"+j, myTeams[i,j]);
								Debug.Log("My Teams number : "+i + "    Player Number : "+ myTeams[i,j]); 
						}
						PlayerPrefs.Save();
				}

		}
		// Update is called once per frame
		void Update ()
		{
		}
	

	
		/// <summary>
		/// Draws all sixteen rows into the S16 slots and sets team 1 as the first opponent. The
		/// load at the start empties clashPlayingTeams, so the null check only matters if that list
		/// was replaced elsewhere.
		/// </summary>
		void super16(){
				ClashConstants.clashLoadtournamentStaticVariablesValue ();
				if (ClashConstants.clashPlayingTeams == null) {
						ClashConstants.clashPlayingTeams = new ArrayList ();
				}
		
				for(int i=0;i<16;i++)
				{
						for(int j = 0;j<GameConstants.TotalPlayers;j++){
								S16[i].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+myTeams[i,j];
								S16[i].transform.GetChild(j).gameObject.GetComponent<UISprite>().color = Color.white;
								Debug.Log("My Teams number : "+i + "    Player Number : "+ j+"  == "+myTeams[i,j]); 
						}
				}
		
				for(int i=0;i<GameConstants.TotalPlayers;i++)
				{
						GameConstants.SetSelectedEnemy(i,myTeams[1,i]);
				}
				ClashConstants.clashSavetournamentStaticVariablesValue ();
		}
	
		void super8(){
				ClashConstants.clashLoadtournamentStaticVariablesValue ();
				if (ClashConstants.clashQuarterFinalTeams == null) {
				}
		
				for(int i=0; i<8;i++)
				{
						for(int j=0;j<GameConstants.TotalPlayers;j++)
						{
								qualifiers[i].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+myTeams[randomTop8Array1[i],j];
								qualifiers[i].transform.GetChild(j).gameObject.GetComponent<UISprite>().color = Color.white;
						}
						// Slot 0 shows the player's lineup after a win and team 1's lineup after a
						// loss; the repaint runs on every pass with the same result.
						if(ClashConstants.lastMatchWinbyMe){
								for(int j=0;j<GameConstants.TotalPlayers;j++){
										qualifiers[0].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+GameConstants.GetSelectedPlayer(j);
								}
						}else{
								for(int j=0;j<GameConstants.TotalPlayers;j++){
										qualifiers[0].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+myTeams[1,j];
								}
						}
				}
				for(int i=0;i<GameConstants.TotalPlayers;i++)
				{
						// randomTop8Array1[1] is 2, so the opponent here is team 2.
						GameConstants.SetSelectedEnemy(i,myTeams[randomTop8Array1[1],i]);
				}
				ClashConstants.clashSavetournamentStaticVariablesValue ();
		}
	
		void super4(){
				ClashConstants.clashLoadtournamentStaticVariablesValue ();
				if (ClashConstants.clashSFTeams == null) {
				}
		
				for(int i=0; i<4;i++)
				{
						for(int j=0;j<GameConstants.TotalPlayers;j++)
						{
				
								semiFinalist[i].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+myTeams[randomTop4Array1[i],j];
								semiFinalist[i].transform.GetChild(j).gameObject.GetComponent<UISprite>().color = Color.white;
						}
						if(ClashConstants.lastMatchWinbyMe){
								for(int j=0;j<GameConstants.TotalPlayers;j++){
										semiFinalist[0].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+GameConstants.GetSelectedPlayer(j);
								}
						}else{
								for(int j=0;j<GameConstants.TotalPlayers;j++){
										semiFinalist[0].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+myTeams[1,j];
								}
						}
				}
				for(int i=0;i<GameConstants.TotalPlayers;i++)
				{
						// randomTop4Array1[1] is 6, so the opponent here is team 6.
						GameConstants.SetSelectedEnemy(i,myTeams[randomTop4Array1[1],i]);
				}
				ClashConstants.clashSavetournamentStaticVariablesValue ();
		}
	
		/// <summary>
		/// Both finalist slots are first drawn with team 14, then slot 0 is repainted from the last
		/// result, and team 14 is set as the final opponent.
		/// </summary>
		void finalContender(){
				ClashConstants.clashLoadtournamentStaticVariablesValue ();
				if (ClashConstants.clashFinalTeams == null) {
				}
		
				for(int i=0; i<2;i++)
				{
						for(int j=0;j<GameConstants.TotalPlayers;j++)
						{
				
								Finalist[i].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+myTeams[14,j];
								Finalist[i].transform.GetChild(j).gameObject.GetComponent<UISprite>().color = Color.white;
						}
						if(ClashConstants.lastMatchWinbyMe){
								for(int j=0;j<GameConstants.TotalPlayers;j++){
										Finalist[0].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+GameConstants.GetSelectedPlayer(j);
								}
						}else{
								for(int j=0;j<GameConstants.TotalPlayers;j++){
										Finalist[0].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName="w_"+myTeams[1,j];
								}
						}
				}
				for(int i=0;i<GameConstants.TotalPlayers;i++)
				{
						GameConstants.SetSelectedEnemy(i,myTeams[14,i]);
				}
				ClashConstants.clashSavetournamentStaticVariablesValue ();
		}
	

		public void backBtn()
		{
				MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
				headerMenu.SetActive(true);	
				Object.Instantiate(Resources.Load("Menus/MainMenu"));
				// A finished tournament is reset before the screen is destroyed, so the next visit
				// starts again from the first round.
				if(ClashConstants.matchNumber >= ClashConstants.totalMatches)
				{
						ClashConstants.clashResetTournament();
				}
				Object.Destroy(transform.root.gameObject);
		}
		public void nextButtonClicked()
		{
				// After a loss, a dialog is shown instead, and its confirm handler resets the
				// tournament.
				if(ClashConstants.lastMatchWinbyMe)
				{
						MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
						Object.Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
						headerMenu.SetActive(true);
						Object.Destroy(transform.root.gameObject);
				}
				else
				{
						AlertDialogManager.AlertDialogConfirmButtonClicked+=AlertDialogConfirmButtonClicked;	
						AlertDialogManager.descriptionText = "you have been knockedout of tournament.Reset tournament and play again.";
						AlertDialogManager.shouldShowCoinWidget = false;
						AlertDialogManager.enableCloseButton = true;
						Object.Instantiate(Resources.Load("SubMenus/AlertDialog"));
				}
		}
		
		//test function to get win cases;
		public void WinMatch(){
				// Records a win and advances the round without playing a match.
				ClashConstants.winClashMatch();
		}
		public void clashResetButton(){
				ClashConstants.clashResetTournament();
		}
		/// <summary>
		/// Resets the tournament, returns to the main menu and then unsubscribes itself from the
		/// dialog event.
		/// </summary>
		void AlertDialogConfirmButtonClicked()
		{
				ClashConstants.clashResetTournament();
				headerMenu.SetActive(true);
				Object.Instantiate(Resources.Load("Menus/MainMenu"));
				Object.Destroy(transform.root.gameObject);

				AlertDialogManager.AlertDialogConfirmButtonClicked-=AlertDialogConfirmButtonClicked;
		}
	
	
}
