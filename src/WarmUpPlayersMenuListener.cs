/*
 * Plays a scripted warm-up cutscene before a match, then hands off to the fight. Start finds the
 * two tagged player models and the main camera, hides the header, loads stage 1 and runs Delay2.
 * Delay2 works on timers: it places the warm-up camera, walks both players and a clone of each at
 * every entry of PlayerNewPosition and PlayerNewPosition2, and flips the Check flags at 0.5, 6.5,
 * 11.5 and 13.5 seconds. Update reads those flags to steer turns and camera moves. Delay2 then
 * parents everyone to stand poses and schedules StartGame, which loads a random stage, updates ad
 * state, starts the fight or story opening, resets the main camera and destroys the cutscene
 * objects.
 */
using UnityEngine;
using System.Collections;

public class WarmUpPlayersMenuListener : MonoBehaviour {
    /// <summary>
    /// Static so the stage built here can be found later: StartGame and the next warm-up each
    /// destroy the previous stage before making a new one.
    /// </summary>
    public static GameObject playerStage;
	public GameObject player1;
	public GameObject player2;
	public UnityEngine.UI.Text player1Name;
	public UnityEngine.UI.Text player2Name;
	/// <summary>
	/// Points at the most recently awakened instance.
	/// </summary>
	public static WarmUpPlayersMenuListener Share;
	
	/// <summary>
	/// Check1 and Check2 walk team 1 and team 2, Check4 to Check7 turn them toward the targets,
	/// Check3 drifts the camera, and Check8 glides it between the markers.
	/// </summary>
	public bool Check1;
	public bool Check2;
	public bool Check3;
	public bool Check4;
	public bool Check5;
	public bool Check6;
	public bool Check7;
	public bool Check8;
	
	/// <summary>
	/// Each entry receives one clone, and the later loops index Team1, Team2 and both stand-pose
	/// arrays from 0 to 9, so each needs at least ten slots.
	/// </summary>
	public GameObject[] PlayerNewPosition;
	public GameObject[] PlayerNewPosition2;
	
	public float Player1Rotate;
	public float Player2Rotate;
	public float Player1RotateTeam1;
	
	public GameObject[] Team1;
	
	public GameObject[] Team2;
	
	
	public GameObject Player1LocationOrg;
	public GameObject Player2LocationOrg;
	
	/// <summary>
	/// Team 1 turns toward target2 and then target3; team 2 turns toward target1 and then target.
	/// </summary>
	public Transform target;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	
	private Camera mainCamera;
	public Camera warmupCamera;
	
	public GameObject[] Player1StandPose;
	
	public GameObject[] Player2StandPose;
	
	public GameObject player1StandOrg; 
	public GameObject player2StandOrg; 
	
	public Transform startMarker;
	public Transform endMarker;
	
	public float speed;
	
	void Awake(){
        Debug.Log("Awake warm up");
		Share = this;
	}

	// Use this for initialization
	void Start () 
	
	{
		player1 = GameObject.FindGameObjectWithTag ("Player1");
		player2 = GameObject.FindGameObjectWithTag ("Player2");
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        UFEBridgeScript.instance.HeaderMenu.SetActive(false);
        BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().Stop();
        

        Destroy(playerStage);
        // The warm-up always uses stage 1; StartGame picks a random stage later.
        int randomStage = 1;
        playerStage = Instantiate(Resources.Load("Patch/Stage" + randomStage)) as GameObject;

        // Delay2 runs up to its first yield inside StartCoroutine, so both players are active
        // again before Start returns.
        player1.gameObject.SetActive(false);
        player2.gameObject.SetActive(false);

        StartCoroutine(Delay2());

        BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().clip = BackgroundMusicController.instance.CrowedSound;
        BackgroundMusicController.instance.play();
	}
	
	private IEnumerator Delay2 () {
		
		warmupCamera.transform.localPosition = new Vector3(-512f,-377.6f,-80);
		warmupCamera.transform.localRotation = Quaternion.Euler(14f,0,0);
		warmupCamera.fieldOfView = 45;
        warmupCamera.nearClipPlane = 0.01f;
		
		Check3 = true;
		// The camera drift lasts 7 seconds, after which camera1Timer clears Check3.
		StartCoroutine(camera1Timer());
		
		Check1 = true;
		Check2 = true;
		
		player1.gameObject.SetActive(true);
		player2.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(.5f);
		
		player1.transform.localScale = Vector3.one * 4.0F;
		player1.transform.localPosition = Player1LocationOrg.transform.position;
		player1.transform.localRotation = Quaternion.Euler(0,0,0);
		
		player2.transform.localScale = Vector3.one * 4.0F;
		player2.transform.localPosition = Player2LocationOrg.transform.position;
		player2.transform.localRotation = Quaternion.Euler(0,0,0);
		
		Animator anim = player1.GetComponent<Animator>();
			
			// A model without an Animator gets one added so Play can be called; the same guard is
			// repeated for every model below.
			if( anim == null )
			{
				anim =player1.AddComponent<Animator>() ;
			}
			
			anim.Play("WarmupAnimation2");
		
		Animator anim2 = player2.GetComponent<Animator>();
			
			if( anim2 == null )
			{
				anim2 =player2.AddComponent<Animator>() ;
			}
			
			anim2.Play("WarmupAnimation3");
		
		int i = 0;
		
		foreach (GameObject pos in PlayerNewPosition){
			
			// Each clone copies player1 as it is at this moment, including its 4x scale and
			// Animator.
			Team1[i] 	= Instantiate(player1,pos.transform.position,Quaternion.Euler(0,0,0)) as GameObject;
			Animator anim3 = Team1[i].GetComponent<Animator>();
			
			if( anim3 == null )
			{
				anim3 =Team1[i].AddComponent<Animator>() ;
			}
			
			anim3.Play("WarmupAnimation2");
			
			i++;
			
		}
		int y = 0;
		
		foreach (GameObject pos in PlayerNewPosition2){
			
			Team2[y] 	= Instantiate(player2,pos.transform.position,Quaternion.Euler(0,0,0)) as GameObject;

			Animator anim4 = Team2[y].GetComponent<Animator>();
			
			if( anim4 == null )
			{
				anim4 =Team2[y].AddComponent<Animator>() ;
			}
			
			anim4.Play("WarmupAnimation2");
			
			// y stops at 9, so any positions past the tenth all write into slot 9.
			if(y < 9){
				y++;
			}
		}

		
		// Turns start 6.5 s after Start.
		yield return new WaitForSeconds (6f);
		Check4 = true;
		Check5 = true;
		
		yield return new WaitForSeconds (5f);
		Check6 = true;
		Check7 = true;
		
		yield return new WaitForSeconds (2f);
		// At 13.5 s walking stops and the camera jumps to startMarker, from where Update glides
		// it.
		Check1 = false;
		Check2 = false;
		
		Check8 = true;
		warmupCamera.transform.position = startMarker.transform.position;
		
		Animator anim5 = player1.GetComponent<Animator>();
			
			if( anim5 == null )
			{
				anim5 =player1.AddComponent<Animator>() ;
			}
			
			anim5.Play("WarmupAnimation5");
		
		Animator anim6 = player2.GetComponent<Animator>();
			
			if( anim6 == null )
			{
				anim6 =player2.AddComponent<Animator>() ;
			}
			
			anim6.Play("WarmupAnimation5");
		
		// Parenting to a stand object and zeroing the local transform snaps each model onto its
		// spot, turned 180 degrees.
		player1.transform.parent = player1StandOrg.transform;
		player1.transform.localPosition = new Vector3 (0,0,0);
		player1.transform.localRotation = Quaternion.Euler (0, 180, 0);
		player2.transform.parent = player2StandOrg.transform;
		player2.transform.localPosition = new Vector3 (0,0, 0);
		player2.transform.localRotation = Quaternion.Euler (0, 180, 0);
		
		for(int i2 =0 ; i2 <10 ; i2 ++){
			
			
			Team1[i2].transform.parent = Player1StandPose[i2].transform;
			Team1[i2].transform.localPosition = new Vector3 (0,0,0);
			Team1[i2].transform.localRotation = Quaternion.Euler (0, 180, 0);
			
			Animator anim7 = Team1[i2].GetComponent<Animator>();
			
			if( anim7 == null )
			{
				anim7 =Team1[i2].AddComponent<Animator>() ;
			}
			
			anim7.Play("WarmupAnimation4");
			
			Team2[i2].transform.parent = Player2StandPose[i2].transform;
			Team2[i2].transform.localPosition = new Vector3 (0, 0, 0);
			Team2[i2].transform.localRotation = Quaternion.Euler (0, 180, 0);

			Animator anim8 = Team2[i2].GetComponent<Animator>();
			
			if( anim8 == null )
			{
				anim8 =Team2[i2].AddComponent<Animator>() ;
			}
			
			anim8.Play("WarmupAnimation4");
		}
		
		// StartGame runs 17 s later, about 30.5 s after Start.
		Invoke("StartGame",17);
	}
	
	private IEnumerator camera1Timer () {
		yield return new WaitForSeconds (7);
		Check3 = false;
	}
	void Update () {
		if(Check1){ 
			
			// Every walking model moves 9 units per second along its own forward axis, so the
			// LookAt calls change its direction; once both flags are set, the second LookAt wins.
			player1.transform.Translate(Vector3.forward * Time.deltaTime * 9);
			
			if(Check4){
				player1.transform.LookAt(target2);
				if(Check6){
					player1.transform.LookAt(target3);
				}
			}
		}
		
		for(int i =0 ; i <10 ; i ++){
			// The copies are made half a second after Check1 is set.
			if(Check1 && Team1[i] != null){
				Team1[i].transform.Translate(Vector3.forward * Time.deltaTime * 9);
				
				if(Check4){
					Team1[i].transform.LookAt(target2);
					if(Check6){
						Team1[i].transform.LookAt(target3);
					}
				}
			}
		}
		
		if(Check2){ 
						
			player2.transform.Translate(Vector3.forward * Time.deltaTime * 9);
			if(Check5){
				player2.transform.LookAt(target1);
				if(Check7){
					player2.transform.LookAt(target);
				}
			}
		}
		
		for(int i =0 ; i <10 ; i ++){
			if(Check2 && Team2[i] != null){
				
				Team2[i].transform.Translate(Vector3.forward * Time.deltaTime * 9);
				if(Check5){
					Team2[i].transform.LookAt(target1);
					if(Check7){
						Team2[i].transform.LookAt(target);
					}
				}
			}
		}
		
		if(Check3){
			// In its local axes the camera sinks 1.9 units and advances 5 units per second while
			// pitching by -4 degrees per second.
			warmupCamera.transform.Translate(0,Time.deltaTime *-1.9f,Time.deltaTime *5f);
			warmupCamera.transform.Rotate (Time.deltaTime *-4f,0,0);
		}
		
		
		if(Check8){
			float distCovered = speed * Time.deltaTime; 
			warmupCamera.transform.localRotation = Quaternion.Euler (.13f,-50f,0.0f);
			// MoveTowards never overshoots, so the camera stops exactly at endMarker after moving
			// speed×5 units per second.
			warmupCamera.transform.position = Vector3.MoveTowards(warmupCamera.transform.position, endMarker.transform.position, distCovered*5); 
		}
	}
	
	public void StartGame(){
        Destroy(playerStage);
        // Integer Random.Range(1, 4) gives stage 1, 2 or 3.
        int randomStage = UnityEngine.Random.Range(1, 4);
        playerStage = Instantiate(Resources.Load("Patch/Stage" + randomStage)) as GameObject;

        

        if (AdConstants.shouldBannerShowInMatch == 1)
        {
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
        }

        GameObject sceneObject = GameObject.FindGameObjectWithTag("UI");
        // The ad state switches to OnPlaying only when a UI-tagged object exists.
        if (sceneObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnPlaying;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }

        if (UFE.gameMode != GameMode.StoryMode) {
		    UFEBridgeScript.instance.selectEnemy ();
		    UFEBridgeScript.instance.fightMenuCalled ();
		} else {
			UFE.StartStoryModeOpeningScreen();
		}

		// The main camera is given match settings: field of view 25 and clip planes from 10 to
		// 500.
		mainCamera.GetComponent<CutSceneCamera>().enabled = false;
		mainCamera.fieldOfView = 25.0f;
        mainCamera.nearClipPlane = 10.0f;
        mainCamera.farClipPlane = 500.0f;

        // The fight has already been started above; these lines only remove the cutscene menu,
        // both players and all twenty clones.
        Destroy(transform.root.gameObject);
		Destroy(player1);
		Destroy(player2);
		
		for(int i = 0; i < 10;++i){
				Destroy(Team1[i]);
		}
		for(int i = 0; i < 10;++i){
				Destroy(Team2[i]);
		}

    }

    /// <summary>
    /// Depth-first search by exact name that returns the first match in pre-order, or null when no
    /// transform matches.
    /// </summary>
    private Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name)
            return current;

        for (int i = 0; i < current.childCount; ++i)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }
}
