/*
 * Builds the level-complete payout when the screen wakes and hands off to the next level or the
 * main menu. Awake hides the HUD, clears the pending level-complete message and reward, fills the
 * four labels, and credits the total to the player's cash before saving. OnContinue and OnHome
 * both advance currentLevel and leave gameplay.
 */
using UnityEngine;
using WelviRa;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {

    public Text gangsterKills;
    public Text timeBonus;
    public Text completeBonus;
    public Text totalCash;


	void Awake() {
		SubMenusManager.Instance.DisableHud ();

		UserPrefs.isRun = true;

		Constants.msgLevelComplete = string.Empty;

		Constants.rewardLevelComplete = 0;
		if (ManagerOperations.instance) {
			ManagerOperations.instance.HUD.gameObject.SetActive(false);
			ManagerOperations.instance.HUD.isCoinAnim = false;
		}
		int totaliBonus, amount;
		if (Constants.isTaskAssigned) {
            totaliBonus = 20;
		} else {
            totaliBonus = 0;
		}
        // Total is the base reward plus 50 per gangster plus the 20 task bonus; e.g. reward 300, 4
        // kills and an assigned task give 300 + 200 + 20 = 520.
        amount = Constants.rewardedCashAmount + (Constants.GangstersKilled * 50) + totaliBonus;
        completeBonus.text = Constants.rewardedCashAmount.ToString();
        gangsterKills.text = Constants.GangstersKilled.ToString();
        timeBonus.text = totaliBonus.ToString();
        totalCash.text = amount.ToString();
        PlayerDataController.Instance.playerData.SetPlayerCash(amount);
        PlayerDataController.Instance.Save();

		
	}

	public void OnContinue() {
        GTTInfoManager.instance.DeactivateInfo();
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.currentLevel++;
		UserPrefs.Save ();
		Time.timeScale = 1.0f;
		Resources.UnloadUnusedAssets();
        SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        if (UserPrefs.isAudioDisabled) {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
		Instantiate(Resources.Load("MenusNew/Loading"));
		// Destroy is deferred to the end of the frame, so the save on the next line still runs.
		Destroy (gameObject);
        PlayerDataController.Instance.Save();
	}

	public void OnHome() {
        SoundManager.Instance.listener.enabled = true;
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SubMenusManager.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        UserPrefs.currentLevel++;
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}

}
