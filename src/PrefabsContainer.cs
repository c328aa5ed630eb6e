using UnityEngine;

/// <summary>
/// Holds the menu prefabs the scripts instantiate.
/// </summary>
public class PrefabsContainer : MonoBehaviour {

	public static PrefabsContainer instance;

	public GameObject MainMenuPrefab;
	public GameObject VersusMenuPrefab;
	public GameObject clashModeMenu;
	public GameObject PlayerSelectionMenuPrefab;
	public GameObject PlayerLineUpMenu;
	public GameObject PauseMenu;
	public GameObject ParentBoxerPrefab;
	public GameObject InsufficientAmountDialogue;
	/// <summary>
	/// The player's fighter shown in the menus, tagged "MenuPlayer".
	/// </summary>
	public GameObject MenuPlayerPrefab;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Puts the player's menu fighter into the scene unless one is already there.
	/// </summary>
	public void instantiateMenuPlayers()
	{
		if(GameObject.FindGameObjectWithTag("MenuPlayer") == null)
		{
			Instantiate(MenuPlayerPrefab);
		}
	}
}
