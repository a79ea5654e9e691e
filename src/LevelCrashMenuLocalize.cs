/*
 * Runs the crash screen: Start hides the HUD and saves both player data and preferences. The
 * buttons return to the main menu, reload the level, start a rewarded video for a revive, or take
 * cash and reload.
 */
using UnityEngine;
using WelviRa;
using UnityEngine.UI;

public class LevelCrashMenuLocalize : MonoBehaviour {

	private UIPanel hudPanel;
	public Text penalties;
	void OnDestroy() {

	}

	void Start(){

        SubMenusManager.Instance.DisableHud ();

        if (ManagerOperations.instance) {
            ManagerOperations.instance.HUD.gameObject.SetActive(false);
        }
        UserPrefs.isRun = true;
        PlayerDataController.Instance.Save();
        
		UserPrefs.Save ();
	}

	void OnEnable(){
	}

	public void bttnContinue() {
        SoundManager.Instance.listener.enabled = true;
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        // adCounter is bumped on this path only, not on retry, revive or the cash path.
        UserPrefs.adCounter++;
        Resources.UnloadUnusedAssets ();
		if (UserPrefs.isSound) {
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		}
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}

	public void bttnRetry(){
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
		Time.timeScale = 1.0f;
        SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(MenuManager.Instance.LoadScene(1f));
	}

    public void btnRevive()
    {
        // REVIVE is requested and isRewardedAd set before ShowRewardedVideo is called, and the
        // menu is destroyed only after all three.
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.REVIVE);
        GameManager.isRewardedAd = true;
        AdsManager.Instance.ShowRewardedVideo();
        Destroy(gameObject);
    }

    public void CashToRevive()
    {
        long playerCash = PlayerDataController.Instance.playerData.GetPlayerCash();
        // Multiplying by 0 leaves amount equal to the full balance, e.g. 500 - 500 * 0 = 500,
        // which is then passed negated to SetPlayerCash.
        long amount = playerCash - (playerCash * 0);
        WelviRa.ManagerOperations.instance.HUD.isCoinAnim = false;
        PlayerDataController.Instance.playerData.SetPlayerCash(-amount);
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        PlayerDataController.Instance.Save();
        Time.timeScale = 1.0f;
        SubMenusManager.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(MenuManager.Instance.LoadScene(1f));
    }
}
