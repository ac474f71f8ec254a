/*
 * Keeps a single tournament object alive across scene loads. Awake discards the object when
 * ControllerScript.isTorunament is false or when an instance already exists. The first survivor
 * marks itself DontDestroyOnLoad and picks an opponent at once.
 */
using UnityEngine;
using System.Collections;

public class TorunametManagerScript : MonoBehaviour {
	public static int depthOfTournament = 3;
	private static TorunametManagerScript mInstance;
	ArrayList arrayOfTeams ;
	public int tournamentProgressStatus = 1;


	public static TorunametManagerScript instance{
		get{
			if(mInstance == null){
				Debug.Log("Instance is null");
			}
			return mInstance;
		}
	}

	public void Awake(){
		if(!ControllerScript.isTorunament)
		{
			Destroy(gameObject);
			return;
		}
		if(mInstance == null){
			mInstance = this;
			arrayOfTeams = new ArrayList();
			Debug.Log("DontDestroyOnLoad");
			DontDestroyOnLoad(gameObject); 
			selectRandomTeamsForTournament();
		}else{
			Debug.Log("DESTROY");
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	public void selectRandomTeamsForTournament(){
		string[] localTeamsList = ControllerScript.getArrayOfTeams();
		// Draws an index from 0 to 8. A team already used or equal to the player's team triggers
		// another draw.
		int randomValue = UnityEngine.Random.Range(0, 9);
		string strTeam = localTeamsList[randomValue];
		if(!arrayOfTeams.Contains(strTeam) && !strTeam.Equals(ControllerScript.team1) ){
			arrayOfTeams.Add(strTeam);
			// team2 receives the numeric index, while arrayOfTeams keeps the name so the repeat
			// check works across later draws.
			ControllerScript.team2 = randomValue;
			Debug.Log(ControllerScript.team1+" VS "+ControllerScript.team2);
		}else{
			selectRandomTeamsForTournament();
		}
	}
}
