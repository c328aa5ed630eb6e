using UnityEngine;

/// <summary>
/// Alert dialog; callers set the statics before instantiating it.
/// </summary>
public class AlertDialogManager : MonoBehaviour {

	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;

	public static string descriptionText;
	public static bool shouldShowCoinWidget;
	public static bool enableCloseButton;

	public UILabel descriptionLabel;
	public GameObject coinWidget;
	public GameObject closeButton;

	void Start()
	{
		// Read once; later changes to the statics don't reach an open dialog.
		descriptionLabel.text = descriptionText;
		coinWidget.SetActive(shouldShowCoinWidget);
		closeButton.SetActive(enableCloseButton);
	}

	public void confirmButtonClicked()
	{
		if(AlertDialogConfirmButtonClicked != null)
		{
			AlertDialogConfirmButtonClicked();
		}
		// Destroys the topmost ancestor, so the dialog must be its own root.
		Destroy(transform.root.gameObject);
	}

	public void closeButtonClicked()
	{
		Destroy(transform.root.gameObject);
	}
}
