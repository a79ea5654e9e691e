// The popup menus, one at a time, picked by game state (prefabs under MenusNew/SubMenusNew/), and the gameplay HUD.
using UnityEngine;

public class SubMenusManager : SingeltonBase<SubMenusManager> {

	public GameObject background;
	GameObject hud;
	GameObject currentMenu;

	public void SwitchMenu (GameManager.GameState state) {
		string menu = null;
		switch (state) {
		// The menu that asked for these stays: it goes on with an ad or a scene load.
		case GameManager.GameState.SHOWAD:
		case GameManager.GameState.LOADING:
			return;
		case GameManager.GameState.RATEUS:
			UserPrefs.isRatesUS = true;
			UserPrefs.Save ();
			Application.OpenURL (UserPrefs.isAmazonBuild ? Constants.AMAZON_RATEUS_LINK : Constants.ANDROID_RATEUS_LINK);
			GameManager.Instance.ChangeState (GameManager.GameState.LEVELCOMPLETE);
			return;
		case GameManager.GameState.PAUSED: menu = "PauseMenu"; break;
		case GameManager.GameState.CRASHED: menu = "LevelCrash"; break;
		case GameManager.GameState.BUSTED: menu = "LevelBusted"; break;
		case GameManager.GameState.LEVELCOMPLETE: menu = "LevelComplete"; break;
		case GameManager.GameState.LEVELENJOY: menu = "LevelEnjoy"; break;
		case GameManager.GameState.STORE: menu = "Store"; break;
		case GameManager.GameState.LEVELSETTINGS: menu = "Settings"; break;
		case GameManager.GameState.OUTOFCOINS: menu = "OutOfCoins"; break;
		case GameManager.GameState.VEHICLEUNLOCK: menu = "VehicleUnlock"; break;
		case GameManager.GameState.UNLOCKMODES: menu = "UnlockModes"; break;
		case GameManager.GameState.LOCKEDLEVELUNLOCK: menu = "LockedLevelUnlock"; break;
		case GameManager.GameState.LEVELNOTUNLOCKED: menu = "LevelNotUnlocked"; break;
		}
		Destroy (currentMenu);
		if (menu != null) {
			currentMenu = Instantiate (Resources.Load ("MenusNew/SubMenusNew/" + menu)) as GameObject;
		}
		if (state == GameManager.GameState.GAMEPLAY) {
			EnableHud ();
		}
	}

	// The HUD registers itself; scenes without one (menus, indoors) have none to show or hide.
	public void SetHud (GameObject newHud) {
		hud = newHud;
	}

	public void EnableHud () {
		if (hud) hud.SetActive (true);
		if (background) background.SetActive (false);
	}

	public void DisableHud () {
		if (hud) hud.SetActive (false);
	}

	public void DestroyHud () {
		Destroy (hud);
	}

	public void EnableBackground () {
		background.SetActive (true);
	}
}
