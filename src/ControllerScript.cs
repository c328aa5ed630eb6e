using UnityEngine;

public class ControllerScript : MonoBehaviour {

	public static int team1;
	public static int team2;
	public static int secTeam2;

	/// <summary>
	/// Name of fighter n; the names are placeholders until the art exists.
	/// </summary>
	public static string getPlayerNameInt(int n)
	{
		return "Player_" + n;
	}

	/// <summary>
	/// Flag sprite of fighter n; a placeholder until the art exists.
	/// </summary>
	public static string getTeamNameInt(int n)
	{
		return "flag_" + n;
	}

	public static void LoadGamePlayScene()
	{
		Application.LoadLevel("GamePlay");
	}

	public static void loadMapScene()
	{
		Application.LoadLevel("Map");
	}
}
