/*
 * Links the menus to UFE's roster. It keeps a static instance, remembers the main camera's
 * starting pose in Awake, and puts character models in the scene tagged Player1 or Player2. The
 * player comes from the saved roster index. The enemy index steps round the roster, each step
 * destroying the Player2-tagged model and making the next one. The select calls fill UFE.config's
 * two characters, which fightMenuCalled then starts a fight with. The remaining calls copy menu
 * prefabs from Resources.
 */
using UnityEngine;

public class UFEBridgeScript : MonoBehaviour {
	public enum MenuState
	{
		VERSUS_MENU
	}

	public static MenuState state;
	private static UFEBridgeScript mInstance;
	public int enemyIndex;
	public string enemyName;
	public GameObject HeaderMenu;
	private Transform mainCamera;
	private Vector3 cameraPosition;
	private Quaternion cameraRotation;

	public static UFEBridgeScript instance{
		get{
			return mInstance;
		}
	}

	void Awake(){
		mInstance = this;
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		cameraPosition = mainCamera.position;
		cameraRotation = mainCamera.rotation;
	}

	public void setCameraToInitialPosition(){
		mainCamera.position = cameraPosition;
		mainCamera.rotation = cameraRotation;
	}

	public void selectMyPlayer(){
		UFE.config.player1Character = UFE.config.characters[GameConstants.getCurrentPlayer()];
		showModel(UFE.config.player1Character, "Player1");
	}

	public void InstantiateEnemy(){
		enemyName = UFE.config.characters[enemyIndex].characterName;
		showModel(UFE.config.characters[enemyIndex], "Player2");
	}

	public void enemyChangeIndexUp(){
		changeEnemy(enemyIndex + 1);
	}

	public void enemyChangeIndexDown(){
		changeEnemy(enemyIndex - 1);
	}

	// The index goes round the roster and the new enemy's model replaces the old one.
	private void changeEnemy(int index){
		int count = UFE.config.characters.Length;
		// Adding count first keeps the index non-negative. With 22 characters, down from 0 gives
		// (−1 + 22) % 22 = 21, and up from 21 gives 0.
		enemyIndex = (index + count) % count;
		Destroy(GameObject.FindGameObjectWithTag("Player2"));
		InstantiateEnemy();
	}

	private void showModel(CharacterInfoEditor.CharacterInfo character, string playerTag){
		GameObject model = Instantiate(character.characterPrefab) as GameObject;
		model.tag = playerTag;
	}

	public void selectEnemy(){
		UFE.config.player2Character = UFE.config.characters[enemyIndex];
	}

	public void fightMenuCalled(){
		UFE.StartGame();
	}

	public void mainMenuCalled(){
		Instantiate(Resources.Load("SubMenus/MainMenu"));
	}

	public void GoToKnockoutModeScreen(){
		Instantiate(Resources.Load("SubMenus/KnockoutModeMenu"));
	}

	public void GoToMapModeScreen(){
		Instantiate(Resources.Load("SubMenus/MapModeMenu"));
	}
}
