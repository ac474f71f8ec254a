// Stand-in for the ad service, not an ad network: the ad settings, and an AdController that only prints what
// it would do.
using UnityEngine;

public class AdConstants {
	public enum States { OnPlaying }
	public static int shouldBannerShowInMatch;
	public static States currentState;
}

public class AdController : MonoBehaviour {
	public void HideBannerAd(){
		Debug.Log("banner ad hidden");
	}

	public void ChangeState(){
		Debug.Log("ad state " + AdConstants.currentState);
	}
}
