/*
 * Plays match sound effects through one scene singleton. Awake keeps the first instance in the
 * static field and destroys any later copy. Start stops the background music and starts the crowd
 * loop. Each play method first checks ControllerScript.isSoundOn, while the stop methods act
 * regardless. One-shot clips play through the AudioSource on this object, and the looping sounds
 * play through their own sources.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour {
	public AudioSource crowdSoundBG;
	public AudioSource crowdCheeringVictory;
	public AudioSource heartBeatSound;
    public AudioClip[] deathSoundClip;
    public AudioClip bellSoundClip;
	private static SoundEffectManager mInstance = null;
	
	public static SoundEffectManager instance{
		get
		{
			return mInstance;
		}
	}

    public void Awake()
    {
        if (mInstance == null) { 
                mInstance = this;
        } else {
            Debug.Log("DESTROY");
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start () {
		BackgroundMusicController.instance.stop ();
		playCrowdSoundBG ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void playCrowdSoundBG(){
        if(ControllerScript.isSoundOn()){
            crowdSoundBG.Play ();
		}

	}

	public void stopCrowdSoundBG(){
		crowdSoundBG.Stop ();
	}

	public void playBellSoundClip()
	{
        if (ControllerScript.isSoundOn())
        {
            // PlayOneShot layers the clip over whatever this source is already playing instead of
            // replacing it.
            this.GetComponent<AudioSource>().PlayOneShot(bellSoundClip);
        }
	}

	public void playCrowdCheeringVictory(){
        if (ControllerScript.isSoundOn())
        {
            crowdCheeringVictory.Play();
        }
		
	}
	public void playHeartBeatSound(){
        if (ControllerScript.isSoundOn() ){
			heartBeatSound.Play();
		}
	}
	public void stopHeartBeatSound(){
        heartBeatSound.Stop();
	}
	
	public void playPlayerDeathSound(){
        if (ControllerScript.isSoundOn() )
        {
            // Integer Random.Range excludes the upper bound: with 3 clips the index is 0, 1 or 2.
            int index = UnityEngine.Random.Range(0, deathSoundClip.Length);
			// The death clip is layered on top of the crowd cheer.
			playCrowdCheeringSound ();
			this.GetComponent<AudioSource>().PlayOneShot(deathSoundClip[index]);
		}
	}
	
	private void playCrowdCheeringSound(){
        if (ControllerScript.isSoundOn() )
        {
			crowdCheeringVictory.Play ();
		}
	}

}
