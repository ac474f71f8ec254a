/*
 * Reads the saved knockout match number, which is 0 until one is saved.
 */
using UnityEngine;

public class UFEGameConstants {
	public static int getKnockoutMatchNumber(){
		return PlayerPrefs.GetInt("KnockoutMatchNumber", 0);
	}
}
