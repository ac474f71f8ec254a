using UnityEngine;

/// <summary>
/// Opens the Google Play page of the app whose id is set in androidURL.
/// </summary>
public class OpenUrlOnButtonClick : MonoBehaviour {
    public string appleId;
    public string androidURL;
    

	void OnClick () {
        // The id in androidURL is appended directly to the store link; appleId is not read here.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + androidURL);
    }
}
