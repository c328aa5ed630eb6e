using UnityEngine;

/// <summary>
/// Game-wide state shared by the menus and the match, plus the PlayerPrefs-backed profile.
/// </summary>
public class GameConstants : MonoBehaviour {

	public enum GameMode {CONTINUE, TUTORIAL, MAP_MATCH, DAILY_CHALLENGE, CLASHMODE, SUDDEN_DEATH, LEAGUE, WORLDCUP}
	/// <summary>
	/// Statics survive scene loads but not an app restart; only the PlayerPrefs methods below
	/// persist.
	/// </summary>
	public static GameMode mode = GameMode.CONTINUE;

	public enum AdRewardStates {MapLevel}
	public static AdRewardStates rewardCurrentState;

	/// <summary>
	/// Players_Life and Enemies_Life list three entries each, so they must change with this.
	/// </summary>
	public const int TotalPlayers = 3;

	public static int mySelectedTeam;
	public static int MapLevelNo;
	public static int primEnemyNum;
	public static int neededCoins;
	public static int wcknockoutMatch;

	public static int ENEMY_DEFENCE_VALUE;
	public static int ENEMY_STAMINA_VALUE;
	public static int ENEMY_STRENGTH_VALUE;
	public static int ENEMY_QUICKNESS_VALUE;

	public static int PLAYER_STAMINA_VALUE;
	public static int PLAYER_DEFENCE_VALUE;
	public static int PLAYER_STRENGTH_VALUE;

	/// <summary>
	/// Indexed 0 to TotalPlayers - 1; other indexes throw. Kept only in memory.
	/// </summary>
	static int[] selectedEnemies = new int[TotalPlayers];

	// Match state. Lives run from 0 to 100.
	public static float playerLife = 100;
	public static float enemyLife = 100;
	public static float[] Players_Life = {100, 100, 100};
	public static float[] Enemies_Life = {100, 100, 100};

	// Fighter numbers here are 1-based.
	public static int CurrentActivePlayer = 1;
	public static int SelectedSubstitute = 1;
	public static int Enemy_CurrentActive = 1;
	public static int Enemy_SelectedSubstitute = 1;
	public static int enemyTotalSubstitute;

	public static bool isPlayerDead;
	public static bool enemyInSubstitute;
	public static bool isSubsituted;
	public static bool isEnemyGoingOut;
	public static bool EnemyComboStatus;
	public static bool ComboCheck;
	public static bool ComboButtonClicked;
	public static bool weaponEnabled;
	public static bool canAttackWithWeapon;
	public static bool attackingWithWeapon;
	public static bool isWeaponTable;
	public static bool enemyCalledTheAttack;
	public static bool enemyCanAttackWithWeapon;
	public static bool enemyAttackingWithWeapon;
	public static bool enemyGoingBack;
	public static bool substitueInProgress;
	public static bool inTutotialSubstitute;

	public static int[] Attack_Simple = {0, 1, 2, 3, 4, 5, 6, 7};
	public static int[] Attack_Combo = {11, 12, 13};
	public static int[] Attack_GetUp = {30, 31, 32, 33};
	public static string[] Combos = {"Combo_1", "Combo_2", "Combo_3", "Combo_4", "Combo_5"};

	public static float playerAttackRatio = 0.5f;
	public static int totalPunchesDefendable = 3;
	public static float playerComboStamina;

	public static void loadMySelectedTeam()
	{
		// Team 1 when nothing is saved.
		mySelectedTeam = PlayerPrefs.GetInt("mySelectedTeam", 1);
	}

	/// <summary>
	/// Fighter number at slot i of the player's team; fighters 1, 2, 3 by default.
	/// </summary>
	public static int GetSelectedPlayer(int i)
	{
		// One key per slot: slot 2 reads SelectedPlayer_2 and gives 3 when unset.
		return PlayerPrefs.GetInt("SelectedPlayer_" + i, i + 1);
	}

	public static int GetSelectedPlayer()
	{
		return GetSelectedPlayer(0);
	}

	public static int GetSecondaryPlayer()
	{
		return GetSelectedPlayer(1);
	}

	public static void SetSelectedEnemy(int i, int p)
	{
		selectedEnemies[i] = p;
	}

	public static int GetSelectedEnemy(int i)
	{
		return selectedEnemies[i];
	}

	public static void LoadAllGymValues()
	{
		PLAYER_STAMINA_VALUE = PlayerPrefs.GetInt("PLAYER_STAMINA_VALUE", 0);
		PLAYER_DEFENCE_VALUE = PlayerPrefs.GetInt("PLAYER_DEFENCE_VALUE", 0);
		PLAYER_STRENGTH_VALUE = PlayerPrefs.GetInt("PLAYER_STRENGTH_VALUE", 0);
	}

	public static string getPlayerName()
	{
		return PlayerPrefs.GetString("PlayerName", "");
	}

	public static int getCoins()
	{
		return PlayerPrefs.GetInt("Coins", 0);
	}

	public static void updateCoins(int coins)
	{
		// Stores the new total, not a change; Save writes it to disk right away.
		PlayerPrefs.SetInt("Coins", coins);
		PlayerPrefs.Save();
	}

	public static void unlockItem(string name)
	{
		// Any key; 1 marks the item unlocked.
		PlayerPrefs.SetInt(name, 1);
		PlayerPrefs.Save();
	}

	public static bool isSoundOn()
	{
		// Unset counts as on; any stored value other than 1 means off.
		return PlayerPrefs.GetInt("Sound", 1) == 1;
	}

	public static int totalNumberOfMatchesPlayed()
	{
		return PlayerPrefs.GetInt("MatchesPlayed", 0);
	}

	public static int totalNumberOfMatchesWon()
	{
		return PlayerPrefs.GetInt("MatchesWon", 0);
	}

	public static void wcLoadWinningTeam()
	{
		// 0 when never saved.
		wcknockoutMatch = PlayerPrefs.GetInt("wcknockoutMatch", 0);
	}

	public static void wcSaveWinningTeam()
	{
		PlayerPrefs.SetInt("wcknockoutMatch", wcknockoutMatch);
		PlayerPrefs.Save();
	}
}
