using UnityEngine;

public class GameConstants {
	public static int MapLevelNo;

	public static string getTempPlayerName(){
		return PlayerPrefs.GetString("TempPlayerName", "Player");
	}

	// 13 is the first roster index that VersusMenuListener's "current - 13 + 1" maps to an enemy.
	public static int getCurrentPlayer(){
		return PlayerPrefs.GetInt("CurrentPlayer", 13);
	}

	// Until saved, a character has its own life and gauge from the roster.
	public static int getHealth(int player){
		return PlayerPrefs.GetInt("Health" + player, UFE.config.characters[player].lifePoints);
	}

	public static void setHealth(int player, int health){
		PlayerPrefs.SetInt("Health" + player, health);
	}

	public static int getStamina(int player){
		return PlayerPrefs.GetInt("Stamina" + player, UFE.config.characters[player].maxGaugePoints);
	}

	public static void setStamina(int player, int stamina){
		PlayerPrefs.SetInt("Stamina" + player, stamina);
	}

	public static int getCoins(){
		return PlayerPrefs.GetInt("Coins", 0);
	}

	public static void updateCoins(int coins){
		PlayerPrefs.SetInt("Coins", coins);
	}
}
