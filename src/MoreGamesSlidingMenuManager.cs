/*
 * Runs a slide-out side menu that pauses the game while it is open. The knob toggles between
 * openSlidingMenu and closeSlidingMenu, which set Time.timeScale to 0 or 1 and tween the panel
 * with ignoretimescale so it still moves while paused. When the opening tween ends, iTween calls
 * displayOtherButtons on this object, and that method pops the two buttons in. In the
 * Football_Match scene the joystick is hidden while the menu is open and shown again on close or
 * destroy.
 */
using UnityEngine;

public class MoreGamesSlidingMenuManager : MonoBehaviour {

	//--------sliding BG--------
	public GameObject slidingBackground;
	public GameObject transparentBackgroudImage;
	//--------sliding BG--------

	//---------------Buttons---------------
	public GameObject facebookButton;
	public GameObject rateUsButton;

	/// <summary>
	/// Decides which way the knob toggles; only the open and close methods change it.
	/// </summary>
	private bool isMenuOpen; 
	/// <summary>
	/// Found only in the Football_Match scene and null elsewhere, which is why every use sits
	/// behind the same scene-name check.
	/// </summary>
	private GameObject joystick;

    void Awake () {
        Debug.Log("--->>> " + Application.loadedLevelName);
        if (Application.loadedLevelName.Equals ("Football_Match")) {
			joystick = GameObject.FindGameObjectWithTag ("MobileJoystick");
		}
		facebookButton.SetActive(false);
		rateUsButton.SetActive(false);
		// Closing on start also sets timeScale to 1 and hides the dim background, so the scene
		// begins unpaused with the panel sliding to its closed spot.
		closeSlidingMenu (true);
	}

	void Start () {
	
	}
	
	//--------sliding menu buttons-------
	public void knobArrowButtonClicked(){
		if(isMenuOpen){
			closeSlidingMenu (true);

		}else{
			openSlidingMenu (true);
		}
	}

	public void facebookButtonClicked(){
	}

	public void rateusButtonClicked(){
		ControllerScript.hasUserRatedApp ();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
	}
	//---------sliding menu buttons-------
    
    private void openSlidingMenu(bool animated){
		Time.timeScale = 0;
        isMenuOpen = true;
        transparentBackgroudImage.SetActive (true);

		float timeDuration = 0.7f;
		// Passing false gives a zero-length tween that places the panel at once.
		if (!animated) {
			timeDuration = 0f;
		}

        // The oncomplete callback is looked up by its name string on this GameObject, so renaming
        // displayOtherButtons also requires changing the string here.
        iTween.MoveTo(slidingBackground,
					  iTween.Hash("x", 28.18f, "y",0,"z", 0,
			              "Time", timeDuration,"isLocal", true,"EaseType","easeOutBounce",
                          "oncomplete","displayOtherButtons","oncompletetarget",this.gameObject, "ignoretimescale", true));
		if (Application.loadedLevelName.Equals ("Football_Match")) {
			joystick.SetActive(false);
		}
	}
	private void closeSlidingMenu(bool animated){
		Time.timeScale = 1;
        isMenuOpen = false;
		transparentBackgroudImage.SetActive(false);
		// The extra buttons are hidden at once, before the panel starts sliding back.
		facebookButton.SetActive(false);
		rateUsButton.SetActive(false);

		float timeDuration = 0.7f;
		if (!animated) {
			timeDuration = 0f;
		}

        iTween.MoveTo(slidingBackground, 
		              iTween.Hash("x", -334.9f, "y",0,"z", 0,
			          	"Time", timeDuration,"isLocal", true ,"EaseType","easeOutBounce", "ignoretimescale", true));
		if (Application.loadedLevelName.Equals ("Football_Match")) {
			joystick.SetActive(true);
		}
	}

	private void displayOtherButtons(){
		facebookButton.SetActive(true);
		rateUsButton.SetActive(true);
		// ScaleFrom starts each button at zero scale and grows it to its set scale over 0.6 s,
		// unaffected by the paused time scale.
		iTween.ScaleFrom(facebookButton,iTween.Hash("x", 0, "y",0,"z", 0,"Time", 0.6f,"isLocal", true, "ignoretimescale", true));
		iTween.ScaleFrom(rateUsButton,iTween.Hash("x", 0, "y",0,"z", 0,"Time", 0.6f,"isLocal", true, "ignoretimescale", true));
	}

	/// <summary>
	/// Turns the joystick back on if the menu is destroyed while it is still open.
	/// </summary>
	void OnDestroy(){
		if (Application.loadedLevelName.Equals ("Football_Match")) {
			joystick.SetActive(true);
		}
	}
}
