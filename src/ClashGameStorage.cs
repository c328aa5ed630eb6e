/*
 * Stores each tournament stage's team list as a BinaryFormatter file under
 * Application.persistentDataPath, one file per stage, and reads it back into the matching
 * ClashConstants static list. The save methods overwrite through File.Create, and each load
 * replaces the static list object only when its file exists, otherwise leaving the current list
 * untouched. The file names pair the stages with lists as follows: Super16 goes to
 * clashQuarterFinalTeams, Super8 to clashKOTeams, SF to clashSFTeams and final to clashFinalTeams.
 * Every element of a saved list must be serializable by BinaryFormatter, or Serialize throws.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class ClashGameStorage : MonoBehaviour {
	public static GameStorage storage;

	public float health;
	public float experience;
	
	public void Awake()
	{

	}

	/// <summary>
	/// File.Create truncates any earlier file, so each save holds only the list passed in.
	/// </summary>
	public static void clashSave(ArrayList clashTeams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/clashTeamInfo.dat");
		
		bf.Serialize(file,clashTeams);
		file.Close();
	}
	public static void clashLoad()
	{
		// When the file is missing, clashPlayingTeams keeps whatever it already holds.
		if(File.Exists(Application.persistentDataPath + "/clashTeamInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/clashTeamInfo.dat",FileMode.Open);
			// The cast throws InvalidCastException if the file holds anything other than an
			// ArrayList.
			ClashConstants.clashPlayingTeams = (ArrayList)bf.Deserialize(file);
			file.Close();
		}
		
	}
	public static void clashS16Save(ArrayList clashSuper16Teams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/clashSuper16TeamInfo.dat");
		
		bf.Serialize(file,clashSuper16Teams);
		file.Close();
	}
	public static void clashS16Load()
	{
		if(File.Exists(Application.persistentDataPath + "/clashSuper16TeamInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/clashSuper16TeamInfo.dat",FileMode.Open);
			// The Super16 file is loaded into clashQuarterFinalTeams, not into a list named after
			// sixteen teams.
			ClashConstants.clashQuarterFinalTeams = (ArrayList)bf.Deserialize(file);
			file.Close();
		}
		
	}

	public static void clashS8Save(ArrayList clashSuper8Teams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/clashSuper8TeamInfo.dat");
		
		bf.Serialize(file,clashSuper8Teams);
		file.Close();
	}
	public static void clashS8Load()
	{
		if(File.Exists(Application.persistentDataPath + "/clashSuper8TeamInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/clashSuper8TeamInfo.dat",FileMode.Open);
			// The Super8 file fills clashKOTeams.
			ClashConstants.clashKOTeams = (ArrayList)bf.Deserialize(file);
			file.Close();
		}
		
	}




	public static void clashS4Save(ArrayList clashSFTeams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/clashSFTeamInfo.dat");
		
		bf.Serialize(file,clashSFTeams);
		file.Close();
	}
	/// <summary>
	/// Reads the file written by clashS4Save, so the two names must stay matched.
	/// </summary>
	public static void clashSFLoad()
	{
		
		if(File.Exists(Application.persistentDataPath + "/clashSFTeamInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/clashSFTeamInfo.dat",FileMode.Open);
			ClashConstants.clashSFTeams = (ArrayList)bf.Deserialize(file);
			file.Close();
		}
		
	}
	
	public static  void clashFinalSave(ArrayList clashFinalTeams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		// The lower-case "clashfinal" file name has to match exactly the one in clashFinalLoad.
		FileStream file = File.Create(Application.persistentDataPath + "/clashfinalTeamInfo.dat");
		
		bf.Serialize(file,clashFinalTeams);
		file.Close();
	}
	public static  void clashFinalLoad()
	{
		
		if(File.Exists(Application.persistentDataPath + "/clashfinalTeamInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/clashfinalTeamInfo.dat",FileMode.Open);
			ClashConstants.clashFinalTeams = (ArrayList)bf.Deserialize(file);
			file.Close();
		}
		
	}
}
