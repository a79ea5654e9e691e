using UnityEngine;
using WelviRa;
using UnityEngine.UI;

public class OutOfTimeEventListner : MonoBehaviour {

	void OnDestroy() {
        SingeltonBase<SubMenusManager>.Instance.EnableHud ();
	}

	void Start(){
        SingeltonBase<SubMenusManager>.Instance.DisableHud ();
		if (UserPrefs.currentLevel + 1 > 12) {
			NGUITools.SetActive (this.gameObject, false);
		}

        SingeltonBase<SubMenusManager>.Instance.EnableBackground();
		if (UserPrefs.isSound) {
			UserPrefs.isSound = false;
			UserPrefs.isAudioDisabled = true;
		}
	}

	public void btnFuel25Clicked() {
		purchaseFuel (150, 20);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnFuel50Clicked() {
		purchaseFuel (300, 50);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnFuel75Clicked() {
		purchaseFuel (500, 90);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnHomeClicked() {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnRestartClicked() {
		Time.timeScale = 1.0f;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		Application.LoadLevel (Application.loadedLevel);
	}

	public void btnSkipClicked() {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	public void purchaseFuel(int price, int fuel){
		if(UserPrefs.totalCoins > price) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("CoinCons:LevelTimeUp:Boost:tb"+price+":Lvl#"+ UserPrefs.currentLevel);
            SingeltonBase<GameManager>.Instance.SubtractCoins(price);
			SingeltonBase<GameManager>.Instance.AddTime(fuel);
			UserPrefs.Save();
			Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
	}
}
