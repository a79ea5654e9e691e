using UnityEngine;
using WelviRa;
using UnityEngine.UI;

public class LevelCrashMenuLocalize : MonoBehaviour {

	private UIPanel hudPanel;
	public Text penalties;
	void OnDestroy() {

	}

	void Start(){

        SingeltonBase<SubMenusManager>.Instance.DisableHud ();

        if (ManagerOperations.instance) {
            ManagerOperations.instance.HUD.gameObject.SetActive(false);
        }
        UserPrefs.isRun = true;
        SingeltonBase<PlayerDataController>.Instance.Save();
        
		UserPrefs.Save ();
	}

	void OnEnable(){
	}

	public void bttnContinue() {
        SingeltonBase<SoundManager>.Instance.listener.enabled = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.adCounter++;
        Resources.UnloadUnusedAssets ();
		if (UserPrefs.isSound) {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		}
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}

	public void bttnRetry(){
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
		Time.timeScale = 1.0f;
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1f));
	}

    public void btnRevive()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.REVIVE);
        GameManager.isRewardedAd = true;
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
        Destroy(gameObject);
    }

    public void CashToRevive()
    {
        long playerCash = SingeltonBase<PlayerDataController>.Instance.playerData.GetPlayerCash();
        long amount = playerCash - (playerCash * 0);
        WelviRa.ManagerOperations.instance.HUD.isCoinAnim = false;
        SingeltonBase<PlayerDataController>.Instance.playerData.SetPlayerCash(-amount);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SingeltonBase<PlayerDataController>.Instance.Save();
        Time.timeScale = 1.0f;
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1f));
    }
}
