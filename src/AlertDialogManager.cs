/*
 * Shows a modal alert set up through static fields that must be assigned before the prefab is
 * created. Awake copies descriptionText into the label, removes the close button unless
 * enableCloseButton is set, and bounces the box in from zero scale even while time is paused.
 * Either button destroys the whole dialog hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertDialogManager : MonoBehaviour {
	public static string coinText;
	public static bool enableCloseButton;
	public Text descriptionLabel;
	public GameObject closeButton;
	public GameObject alertBoxBody;
	public static bool shouldShowCoinWidget;
    public delegate void OnClickEvent();

    public static event OnClickEvent AlertDialogConfirmButtonClicked;
	public static string descriptionText = null;

	void Awake(){
		if(!enableCloseButton){
			Destroy(closeButton);	
		}
        descriptionLabel.text = descriptionText;
		iTween.ScaleFrom(alertBoxBody,iTween.Hash("x", 0, "y",0,"z", 0,"Time", 0.6f,"ignoretimescale", true, "EaseType", "easeOutBounce"));
	}

	public void closeButtonClicked(){
		// Clearing the static event drops every subscriber, so a later dialog cannot fire a
		// handler left over from this one.
		AlertDialogConfirmButtonClicked = null;
		Destroy (transform.root.gameObject);
	}

	public void okButtonClicked(){
		Debug.Log ("ok button taped on alertbox");
		if (AlertDialogConfirmButtonClicked != null)
        {
            AlertDialogConfirmButtonClicked.Invoke();
        }
            
        Destroy(transform.root.gameObject);
	}

	
}
