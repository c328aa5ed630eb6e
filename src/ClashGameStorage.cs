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

	public static void clashSave(ArrayList clashTeams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/clashTeamInfo.dat");
		
		for (int i = 0; i < ClashConstants.clashPlayingTeams.Count; i++) {
			tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashPlayingTeams[i];
		}
		
		bf.Serialize(file,clashTeams);
		file.Close();
	}
	public static void clashLoad()
	{
		if(File.Exists(Application.persistentDataPath + "/clashTeamInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/clashTeamInfo.dat",FileMode.Open);
			ClashConstants.clashPlayingTeams = (ArrayList)bf.Deserialize(file);
			
			for (int i = 0; i < ClashConstants.clashPlayingTeams.Count; i++) {
				tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashPlayingTeams[i];
			}
			file.Close();
		}
		
	}
	public static void clashS16Save(ArrayList clashSuper8Teams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/clashSuper16TeamInfo.dat");
		
		for (int i = 0; i < ClashConstants.clashQuarterFinalTeams.Count; i++) {
			tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashQuarterFinalTeams[i];
		}
		
		bf.Serialize(file,clashSuper8Teams);
		file.Close();
	}
	public static void clashS16Load()
	{
		if(File.Exists(Application.persistentDataPath + "/clashSuper16TeamInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/clashSuper16TeamInfo.dat",FileMode.Open);
			ClashConstants.clashQuarterFinalTeams = (ArrayList)bf.Deserialize(file);
			
			for (int i = 0; i < ClashConstants.clashQuarterFinalTeams.Count; i++) {
				tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashQuarterFinalTeams[i];
			}
			file.Close();
		}
		
	}

	public static void clashS8Save(ArrayList clashSuper8Teams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/clashSuper8TeamInfo.dat");
		
		for (int i = 0; i < ClashConstants.clashKOTeams.Count; i++) {
			tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashKOTeams[i];
		}
		
		bf.Serialize(file,clashSuper8Teams);
		file.Close();
	}
	public static void clashS8Load()
	{
		if(File.Exists(Application.persistentDataPath + "/clashSuper8TeamInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/clashSuper8TeamInfo.dat",FileMode.Open);
			ClashConstants.clashKOTeams = (ArrayList)bf.Deserialize(file);
			
			for (int i = 0; i < ClashConstants.clashKOTeams.Count; i++) {
				tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashKOTeams[i];
			}
			file.Close();
		}
		
	}




	public static void clashS4Save(ArrayList clashSFTeams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/clashSFTeamInfo.dat");
		
		for (int i = 0; i < ClashConstants.clashSFTeams.Count; i++) {
			tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashSFTeams[i];
		}
		
		bf.Serialize(file,clashSFTeams);
		file.Close();
	}
	public static void clashSFLoad()
	{
		
		if(File.Exists(Application.persistentDataPath + "/clashSFTeamInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/clashSFTeamInfo.dat",FileMode.Open);
			ClashConstants.clashSFTeams = (ArrayList)bf.Deserialize(file);
			
			for (int i = 0; i < ClashConstants.clashSFTeams.Count; i++) {
				tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashSFTeams[i];
			}
			file.Close();
		}
		
	}
	
	public static  void clashFinalSave(ArrayList clashFinalTeams)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/clashfinalTeamInfo.dat");
		
		for (int i = 0; i < ClashConstants.clashFinalTeams.Count; i++) {
			tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashFinalTeams[i];
		}
		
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
			
			for (int i = 0; i < ClashConstants.clashFinalTeams.Count; i++) {
				tournamentTeam localTeam = (tournamentTeam)ClashConstants.clashFinalTeams[i];
			}
			file.Close();
		}
		
	}
}
