/*
 * Shows the player's coin count on its label and can grey out the settings button.
 */
using UnityEngine;

public class HeaderMenuListener : MonoBehaviour {

	public UILabel coinsLabel;
	public UIButton settingButton;

	public void updateCoins()
	{
		coinsLabel.text = "" + GameConstants.getCoins();
	}

	public void disableSettingButton()
	{
		settingButton.isEnabled = false;
	}
}
