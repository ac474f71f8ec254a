using UnityEngine;
using UnityEngine.UI;

public class CoinsAlertDialog : MonoBehaviour {
	public static int requiredCoins;
	public Text descriptionLabel;

	// Read in Start, since the caller sets requiredCoins after creating the dialog.
	void Start(){
		descriptionLabel.text = "You need " + requiredCoins + " more coins";
	}

	public void closeButtonClicked(){
		Destroy(transform.root.gameObject);
	}
}
