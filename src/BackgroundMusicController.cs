using UnityEngine;

public class BackgroundMusicController : MonoBehaviour {
	public AudioClip BMSound;
	public AudioClip CrowedSound;
	private static BackgroundMusicController mInstance = null;

	public static BackgroundMusicController instance{
		get
		{
			return mInstance;
		}
	}

	// The first instance keeps playing across scenes; a later copy destroys its whole GameObject.
	void Awake(){
		if(mInstance == null){
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Debug.Log("DESTROY");
			Destroy(gameObject);
		}
	}

	public void play(){
		if(ControllerScript.isSoundOn()){
			GetComponent<AudioSource>().Play();
		}
	}

	public void stop(){
		GetComponent<AudioSource>().Stop();
	}
}
