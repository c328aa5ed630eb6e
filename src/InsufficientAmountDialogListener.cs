/*
 * Fills its two labels once in Start from the static text and GameConstants; on confirm it raises
 * the static event, if anyone has subscribed, and then destroys the dialog's root object.
 */
using UnityEngine;

/// <summary>
/// Dialog telling the player how many coins are missing (GameConstants.neededCoins).
/// </summary>
public class InsufficientAmountDialogListener : MonoBehaviour {

	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;

	/// <summary>
	/// Read only once, in Start, so it must be set before the dialog starts.
	/// </summary>
	public static string descriptionText;

	public UILabel descriptionLabel;
	public UILabel neededCoinsLabel;

	void Start()
	{
		descriptionLabel.text = descriptionText;
		neededCoinsLabel.text = "" + GameConstants.neededCoins;
	}

	public void confirmButtonClicked()
	{
		if(AlertDialogConfirmButtonClicked != null)
		{
			AlertDialogConfirmButtonClicked();
		}
		Destroy(transform.root.gameObject);
	}
}
