/*
 * Runs the out-of-time popup. Start hides the HUD, shows the background and, if sound was on,
 * turns it off while marking isAudioDisabled. Every button handler restores sound from that mark,
 * and OnDestroy re-enables the HUD. The fuel buttons buy extra time with coins and resume
 * gameplay.
 */
using UnityEngine;
using WelviRa;
using UnityEngine.UI;

public class OutOfTimeEventListner : MonoBehaviour {

	void OnDestroy() {
        SubMenusManager.Instance.EnableHud ();
	}

	void Start(){
        SubMenusManager.Instance.DisableHud ();
		// True on the episode's last level, e.g. level 10 of 10, where this popup is deactivated;
		// the rest of Start still runs.
		if (UserPrefs.currentLevel + 1 > Constants.levelsPerEpisode) {
			NGUITools.SetActive (this.gameObject, false);
		}

        SubMenusManager.Instance.EnableBackground();
		if (UserPrefs.isSound) {
			UserPrefs.isSound = false;
			UserPrefs.isAudioDisabled = true;
		}
	}

	public void btnFuel25Clicked() {
		// Price and time pairs are 150 for 20, 300 for 50 and 500 for 90; sound is restored even
		// when the purchase does not go through.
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
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);

        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnRestartClicked() {
		Time.timeScale = 1.0f;
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		// Reloads the currently loaded scene by its build index.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void btnSkipClicked() {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	public void purchaseFuel(int price, int fuel){
		// The balance must exceed the price: with exactly 150 coins the 150 option does nothing
		// and the popup stays open.
		if(UserPrefs.totalCoins > price) {
            GAManager.Instance.LogDesignEvent("CoinCons:LevelTimeUp:Boost:tb"+price+":Lvl#"+ UserPrefs.currentLevel);
            GameManager.Instance.SubtractCoins(price);
			GameManager.Instance.AddTime(fuel);
			UserPrefs.Save();
			Resources.UnloadUnusedAssets();
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
	}
}
