/*
 * Keeps the current menu and sub-menu as static state that any script can read.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	public enum MenuState {VERSUS_MENU, CLASH_MENU, CUSTOMIZE_MENU}
	public enum SubMenuState {VERSUS, CUSTOM_PLAYER}

	public static MenuState state;
	public static SubMenuState subState;
}
