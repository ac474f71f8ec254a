// Stand-in for UFE, the fighting engine, not the engine: the game mode, the roster, and the two calls that
// open the story screen or start a fight, which here only print that they start.
using UnityEngine;

public enum GameMode { VersusMode, StoryMode, KnockoutMode, MapMode }

public class UFE {
	public static GameMode gameMode;
	public static Config config = new Config();

	public class Config {
		public CharacterInfoEditor.CharacterInfo player1Character, player2Character;
		public CharacterInfoEditor.CharacterInfo[] characters;
	}

	public static void StartStoryModeOpeningScreen(){
		Debug.Log("story mode opening screen starts");
	}

	public static void StartGame(){
		Debug.Log("fight starts: " + config.player1Character.characterName + " vs " + config.player2Character.characterName);
	}
}

public class CharacterInfoEditor {
	public class CharacterInfo {
		public string characterName;
		public GameObject characterPrefab;
		public int lifePoints, maxGaugePoints;
	}
}

// The camera script of the cutscene.
public class CutSceneCamera : MonoBehaviour {}
