/*
 * Holds static tournament state that outlives any scene: the chosen mode, the current match index
 * and the list of opponent names. The title and skill helpers index fixed four-entry arrays, so
 * matchNumber must be 0 to 3. tournamentRandomTeamSelection fills the opponent list, and
 * tournamentQuitAndResetStaticVariables empties it and sets the match index back to 0.
 */
using UnityEngine;
using System.Collections;

public class GameModeManager : MonoBehaviour {
	public enum GameMode
	{
		QUICK_MATCH,
		TOURNAMENT,
		WORLDCUP,
		LEAGUE,
		SUDDEN_DEATH,
		QUARTERFINAL,
		WCKNOCKOUTS,
		MAP
	}
	
	public static GameMode mode;
	public static int tournamentMatchNumber = 0;
	public static int tournamentTotalMatches = 4;
	public static string tournamentMatchTitle(int matchNumber){
		string[] titles = {"Qualifying","First Round","Semi Final","Final"};
		return titles[matchNumber];
	}
	
	public static string tournamentTeamsSkillLevelPercentage(int matchNumber){
		int[] percentages = {60,70,80,90};
		// Integer Random.Range excludes its upper bound, so 0 to 8 is added: for match 2 the text
		// runs from "80%" to "88%".
		return string.Empty+(percentages[matchNumber] + UnityEngine.Random.Range(0,9))+"%";
	}
	
	public static ArrayList tornamentPlayingTeams = new ArrayList();
	public static void tournamentRandomTeamSelection(){
		if(tornamentPlayingTeams == null){
			tornamentPlayingTeams = new ArrayList();
		}
		string[] localTeamsList = ControllerScript.getArrayOfTeams();
		// Only the first nine teams (indices 0 to 8) can be drawn.
		int randomValue = UnityEngine.Random.Range(0, 9);
		string strTeam = localTeamsList[randomValue];
		// A repeat or the player's own team just draws again. A new team is added, and drawing
		// continues until the list holds tournamentTotalMatches (4) names.
		if(!tornamentPlayingTeams.Contains(strTeam) && !strTeam.Equals(ControllerScript.team1) ){
			tornamentPlayingTeams.Add(strTeam);
			Debug.Log(ControllerScript.team1+" VS "+ strTeam);
			if(tornamentPlayingTeams.Count < tournamentTotalMatches){
				tournamentRandomTeamSelection();
			}
		}else{
			tournamentRandomTeamSelection();
		}
	}
	
	public static void tournamentQuitAndResetStaticVariables(){
		tornamentPlayingTeams.Clear();
		tournamentMatchNumber = 0;
	}
}
