/*
 * Keeps the clash tournament's progress in static fields and stores it in PlayerPrefs under the
 * keys "clashTournamentSave", "clashMatchNumber" and "ClashWinner". winClashMatch and
 * looseClashMatch reload the stored state, record the result, advance the match counter and save
 * again, so each call moves the tournament on by one round. clashResetTournament empties the five
 * team lists and writes zero progress and a win back to storage. The team lists are filled by
 * ClashGameStorage's loaders.
 */
using UnityEngine;
using System.Collections;

public class ClashConstants : MonoBehaviour{

	/// <summary>
	/// Counts the rounds played so far and is compared against totalMatches to tell whether the
	/// tournament is over; for example, four wins after a reset bring it to 4, which equals
	/// totalMatches.
	/// </summary>
	public static int matchNumber = 0;
	public static int totalMatches = 4;
	/// <summary>
	/// Starts as true, the same as the default of 1 that IsClashLoadWinningMyTeam uses when
	/// "ClashWinner" is missing.
	/// </summary>
	public static bool lastMatchWinbyMe = true;
	public static ArrayList clashPlayingTeams = new ArrayList ();
	public static ArrayList clashQuarterFinalTeams = new ArrayList ();
	public static ArrayList clashKOTeams = new ArrayList ();
	public static ArrayList clashSFTeams = new ArrayList ();
	public static ArrayList clashFinalTeams = new ArrayList ();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static int clashTournamentSave;
	/// <summary>
	/// The two SetInt calls here are flushed to disk by the Save inside clashSaveWinningTeam as
	/// well as by the final Save.
	/// </summary>
	public static void clashSavetournamentStaticVariablesValue()
	{
		PlayerPrefs.SetInt("clashTournamentSave",1);
		
		PlayerPrefs.SetInt("clashMatchNumber",matchNumber);
		
		
		clashSaveWinningTeam();
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Only scalar state comes back from PlayerPrefs; clashPlayingTeams is emptied but not refilled
	/// here. Missing keys give match 0 and a win.
	/// </summary>
	public static void clashLoadtournamentStaticVariablesValue()
	{
		clashTournamentSave = PlayerPrefs.GetInt("clashTournamentSave",0);
		clashPlayingTeams.Clear ();
		
		matchNumber = PlayerPrefs.GetInt("clashMatchNumber",0);
		
		if(IsClashLoadWinningMyTeam())
		{
			lastMatchWinbyMe = true;
		}
		else
		{
			lastMatchWinbyMe = false;
		}
	}
	/// <summary>
	/// The SetInt calls above clashSaveWinningTeam rely on the Save inside it to reach disk.
	/// </summary>
	public static void clashResetTournament()
	{
		clashPlayingTeams.Clear ();
		clashQuarterFinalTeams.Clear ();
		clashKOTeams.Clear ();
		clashSFTeams.Clear ();
		clashFinalTeams.Clear ();
		matchNumber = 0;
		clashTournamentSave =0;
		PlayerPrefs.SetInt("clashTournamentSave",0);
		
		PlayerPrefs.SetInt("clashMatchNumber",matchNumber);
		lastMatchWinbyMe    = true;
		clashSaveWinningTeam ();
	}
	public static void clashSaveWinningTeam()
	{
		if(lastMatchWinbyMe)
		{
			PlayerPrefs.SetInt("ClashWinner",1);
		}
		else
		{
			PlayerPrefs.SetInt("ClashWinner",0);
		}
		PlayerPrefs.Save();
	}
	public static  bool IsClashLoadWinningMyTeam()
	{
		// A missing key counts as a win.
		return (PlayerPrefs.GetInt("ClashWinner",1) == 1);
	}
	public static int totalMatchesPlayed(){
		// Reads the stored count, which can differ from the static matchNumber until a load or
		// save brings them back in step.
		return PlayerPrefs.GetInt("clashMatchNumber",0);
	}
	public static void getTop8Teams()
	{
		if(IsClashLoadWinningMyTeam())
		{
			
		}
		else
		{
			
			
		}
	}
	public static void winClashMatch(){
		// Loading first makes the increment start from the stored count rather than a stale static
		// value; for example, a stored count of 2 becomes 3 and is saved.
		clashLoadtournamentStaticVariablesValue ();
		lastMatchWinbyMe = true;
		clashSaveWinningTeam ();
		matchNumber++;
		clashSavetournamentStaticVariablesValue ();
		
	}
	public static void looseClashMatch(){
		clashLoadtournamentStaticVariablesValue ();
		lastMatchWinbyMe = false;
		clashSaveWinningTeam ();
		matchNumber++;
		clashSavetournamentStaticVariablesValue ();
		
	}


}
