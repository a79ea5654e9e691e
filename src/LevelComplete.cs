using UnityEngine;
using WelviRa;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {

    public Text gangsterKills;
    public Text timeBonus;
    public Text completeBonus;
    public Text totalCash;


	void Awake() {
		SingeltonBase<SubMenusManager>.Instance.DisableHud ();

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
        amount = Constants.rewardedCashAmount + (Constants.GangstersKilled * 50) + totaliBonus;
        completeBonus.text = Constants.rewardedCashAmount.ToString();
        gangsterKills.text = Constants.GangstersKilled.ToString();
        timeBonus.text = totaliBonus.ToString();
        totalCash.text = amount.ToString();
        SingeltonBase<PlayerDataController>.Instance.playerData.SetPlayerCash(amount);
        SingeltonBase<PlayerDataController>.Instance.Save();

		
	}

	public void OnContinue() {
        GTTInfoManager.instance.DeactivateInfo();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.currentLevel++;
		UserPrefs.Save ();
		Time.timeScale = 1.0f;
		Resources.UnloadUnusedAssets();
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        if (UserPrefs.isAudioDisabled) {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
		Instantiate(Resources.Load("MenusNew/Loading"));
		Destroy (gameObject);
        SingeltonBase<PlayerDataController>.Instance.Save();
	}

	public void OnHome() {
        SingeltonBase<SoundManager>.Instance.listener.enabled = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        UserPrefs.currentLevel++;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}

}
