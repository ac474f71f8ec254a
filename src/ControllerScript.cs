/*
 * Holds the chosen teams and the tournament flag as static fields and lists the ten team names. It
 * also reads or writes two PlayerPrefs flags: sound and whether the app was rated.
 */
using UnityEngine;

public class ControllerScript : MonoBehaviour {
	public static string team1 = "Brazil";
	public static int team2;
	public static bool isTorunament;

	public static string[] getArrayOfTeams(){
		return new string[]{"Brazil","Germany","Argentina","Spain","France","Italy","England","Netherlands","Portugal","Uruguay"};
	}

	// Sound stays on until the player saves it off.
	public static bool isSoundOn(){
		return PlayerPrefs.GetInt("SoundOn", 1) == 1;
	}

	public static void hasUserRatedApp(){
		PlayerPrefs.SetInt("UserRatedApp", 1);
	}
}
