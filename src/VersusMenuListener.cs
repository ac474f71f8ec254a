/*
 * Sets up the pre-fight versus screen and lets the player spend coins on upgrades. Awake picks the
 * enemy index according to the game mode, clears and reselects both configured characters through
 * UFEBridgeScript, and loads saved health and stamina into the player character. It then scales
 * the enemy's life in map and knockout modes and fills the four sliders against fixed maxima of
 * 5000 life and 2000 gauge. The back button returns to the screen for the current mode, the next
 * button opens the warm-up menu, and addHealth and addPower trade coins for stats or open a coin
 * alert.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersusMenuListener : MonoBehaviour {
	public Text player1Name;
	public Text player2Name;
	
	public GameObject instruction;
	public Text instructionText;

	public CharacterInfoEditor.CharacterInfo myInfo;

	public Slider ownhealth;
	public Slider enemyHealth;
	public Slider ownGauge;
	public Slider enemyGauge;

	void Awake(){
        player1Name.text = GameConstants.getTempPlayerName();
        UFEBridgeScript.instance.setCameraToInitialPosition();
		
		UFEBridgeScript.state = UFEBridgeScript.MenuState.VERSUS_MENU;

        if (UFE.gameMode != GameMode.KnockoutMode)
        {
            if(UFE.gameMode != GameMode.MapMode) {
                // Outside map and knockout modes the enemy follows the current player number:
                // player 13 gives index 1, player 14 gives 2.
                UFEBridgeScript.instance.enemyIndex = GameConstants.getCurrentPlayer() - 13 + 1;
            }else {
                // Map levels cycle through 14 indices: level 15 gives 1, and level 28 gives 0,
                // which falls back to the player-based index.
                UFEBridgeScript.instance.enemyIndex = (GameConstants.MapLevelNo % 14);
                if(UFEBridgeScript.instance.enemyIndex == 0) {
                    UFEBridgeScript.instance.enemyIndex = GameConstants.getCurrentPlayer() - 13 + 1;
                }
                Debug.Log("Enemy Index:" + UFEBridgeScript.instance.enemyIndex);

            }
        }
        else
        {
            // In knockout mode the index already stored on the bridge is kept unchanged.
            UFEBridgeScript.instance.enemyIndex = UFEBridgeScript.instance.enemyIndex;
        }

        Debug.Log("Enemy Index:" + "   by alex  " + UFEBridgeScript.instance.enemyIndex);
        

        // Both slots are emptied before the two bridge calls below, and the lines after those
        // calls rely on player1Character being set again.
        UFE.config.player1Character = null;
        UFE.config.player2Character = null;

        UFEBridgeScript.instance.selectMyPlayer();
		UFEBridgeScript.instance.InstantiateEnemy();
		
		player2Name.text = UFEBridgeScript.instance.enemyName;

        // The saved per-player health and stamina replace the character's own values.
        UFE.config.player1Character.lifePoints = GameConstants.getHealth(GameConstants.getCurrentPlayer());
        UFE.config.player1Character.maxGaugePoints = GameConstants.getStamina(GameConstants.getCurrentPlayer());

        if (UFE.gameMode == GameMode.KnockoutMode)
        {
           
        }
        else if (UFE.gameMode == GameMode.MapMode)
        {
        
        }
        else
        {
            instructionText.text = "VERSUS MENU";
        }

		myInfo = UFE.config.player1Character;

		UFE.config.player1Character = myInfo;

        // Sliders run from 0 to 1 against fixed caps: 2500 life shows as 0.5, and 1000 gauge shows
        // as 0.5.
        ownhealth.value  = myInfo.lifePoints/ 5000f;
		ownGauge.value = myInfo.maxGaugePoints/ 2000.0f;

        if (UFE.gameMode == GameMode.MapMode) {
            // Map enemies get 1000 life plus 120 per level, e.g. 2200 at level 10.
            UFE.config.characters[UFEBridgeScript.instance.enemyIndex].lifePoints = 1000 + 120 * GameConstants.MapLevelNo;
        } else
        if (UFE.gameMode == GameMode.KnockoutMode)
        {
            // Knockout enemies get 1000 plus 300 per match, counting from 1: match number 0 gives
            // 1300, and 2 gives 1900.
            UFE.config.characters [UFEBridgeScript.instance.enemyIndex].lifePoints =1000 + 300*(UFEGameConstants.getKnockoutMatchNumber()+1);
        }

        enemyHealth.value = UFE.config.characters [UFEBridgeScript.instance.enemyIndex].lifePoints / 5000f;
		enemyGauge.value = UFE.config.characters [UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 2000.0f;
        
		BackgroundMusicController.instance.gameObject.GetComponent<AudioSource> ().clip = BackgroundMusicController.instance.BMSound;
		BackgroundMusicController.instance.play ();
	}

	//---------------------buttons click methods--------------------
	public void backButtonClicked(){
        Debug.Log("/////////////////////backButtonClicked");
        // Player1 and Player2 models are destroyed only in the three listed modes; in any other
        // mode only this menu is removed.
        if (UFE.gameMode == GameMode.VersusMode)
        {
            UFEBridgeScript.instance.mainMenuCalled();
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(GameObject.FindGameObjectWithTag("Player2"));
        }
        else
        if (UFE.gameMode == GameMode.KnockoutMode)
        {
            UFEBridgeScript.instance.GoToKnockoutModeScreen();
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(GameObject.FindGameObjectWithTag("Player2"));
        }
        else
        if (UFE.gameMode == GameMode.MapMode)
        {
            UFEBridgeScript.instance.GoToMapModeScreen();
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(GameObject.FindGameObjectWithTag("Player2"));
        }


        Destroy (transform.root.gameObject);
	}

	public void nextMatchButtonClicked(){
		// The warm-up menu takes over from here, and this menu removes its own root.
		Instantiate(Resources.Load("SubMenus/WarmUpPlayersMenu"));
		Destroy (transform.root.gameObject);
	}
	public void changeEnemyIndexUp()
	{
		UFEBridgeScript.instance.enemyChangeIndexUp ();
		player2Name.text = UFEBridgeScript.instance.enemyName;
		
	}
	
	public void changeEnemyIndexDown()
	{
		UFEBridgeScript.instance.enemyChangeIndexDown ();
		
		player2Name.text = UFEBridgeScript.instance.enemyName;
		
	}

	private void randomEnemyCountry(){
		int randomValue = UnityEngine.Random.Range(1,ControllerScript.getArrayOfTeams().Length);		
	}
	//---------------------buttons click methods--------------------
    public void addHealth()
    {
        // Each purchase adds 100 life for 50 coins, saves it for the current player and refreshes
        // the header coin display; nothing happens once the slider is full.
        if (ownhealth.value < 1.0f)
        {
            if (GameConstants.getCoins() >= 50 && UFE.config.player1Character.lifePoints < 5000)
            {
                UFE.config.player1Character.lifePoints = UFE.config.player1Character.lifePoints + 100;
                GameConstants.setHealth(GameConstants.getCurrentPlayer(), UFE.config.player1Character.lifePoints);
                GameConstants.updateCoins(GameConstants.getCoins() - 50);
                GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
                ownhealth.value = myInfo.lifePoints / 5000f;
            }
            else
            {
                Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
                // requiredCoins is the shortfall, e.g. 30 when the balance is 20.
                CoinsAlertDialog.requiredCoins = 50 - GameConstants.getCoins();
            }
        }
    }

	public void addPower()
	{
		if (ownGauge.value < 1.0f) {
            // Each purchase adds 20 gauge points for 100 coins while the gauge is under 2000.
            if (GameConstants.getCoins() >= 100 && UFE.config.player1Character.maxGaugePoints < 2000)
            {
                UFE.config.player1Character.maxGaugePoints = UFE.config.player1Character.maxGaugePoints + 20;
                GameConstants.setStamina(GameConstants.getCurrentPlayer(), UFE.config.player1Character.maxGaugePoints);
                GameConstants.updateCoins(GameConstants.getCoins() - 100);
                GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
                ownGauge.value = myInfo.maxGaugePoints / 2000f;
            }
            else
            {
                Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
                // With 40 coins, requiredCoins becomes 60.
                CoinsAlertDialog.requiredCoins = 100 - GameConstants.getCoins();
            }
		}
	}
}
