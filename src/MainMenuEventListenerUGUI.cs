/*
 * Handles the main-menu buttons: each logs a design event to GAManager, then either advances with
 * MenuManager.SwitchNextMenu or asks GameManager to change state. Mode buttons check
 * UserPrefs.modesUnlockArray. An unlocked mode sets UserPrefs.GameMode and advances, while a
 * locked one switches to the UNLOCKMODES state and stores the mode in UnlockModesEventListner.mode
 * for that screen. Start also shows the player's cash.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuEventListenerUGUI : MonoBehaviour
{
	public Text coinsLabel;
	public GameObject modeunlockPopup;
	public Button fb;
	public Button Twitter;
	public GameObject unlockAllBtn;
	public GameObject restoreBtn;
	public GameObject FunlockSprite;
	public GameObject KidslockSprite;
	public GameObject InvinciblelockSprite;
	public GameObject FreelockSprite;
	public GameObject FreeSprite;

	private bool socialToggle = false; 
	private bool ShowingSocial;

	void Start()
	{
		ShowingSocial = false;
		// Slot 1 gates both Free and Kids modes, so a value above 5 in unlockLevelsArrays[0] (for
		// example 6) unlocks both.
		if (!UserPrefs.modesUnlockArray [1]) 
		{
			if (UserPrefs.unlockLevelsArrays [0] > 5)
			{
				UserPrefs.modesUnlockArray [1] = true;
				RefreshStatus ();
			}
		}
		coinsLabel.text = PlayerDataController.Instance.playerData.GetPlayerCash().ToString();
	}

    private void Awake()
    {
		RefreshStatus ();
    }

	public void RefreshStatus ()
	{
	}

	/// <summary>
	/// Music is unmuted only when both the music and sound settings are on.
	/// </summary>
	void OnEnable()
	{
		if (UserPrefs.isMusic && UserPrefs.isSound) {
			SoundManager.Instance.UnMuteMusic ();
		}
	}

	void Update(){
		
	}

	public void Play()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Play");
		MenuManager.Instance.SwitchNextMenu();
		// disable sound listener
		SoundManager.Instance.listener.enabled = false;
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

	public void ShowSettings()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Settings");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSETTINGS);
	}

	public void ShowShopMenu()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Shop");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);	
	}

	public void MoreGames()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:MoreGames");
		// The store link scheme depends on the build type.
		if(UserPrefs.isAmazonBuild)
		{
			Application.OpenURL("amzn://apps/android?s=com.examplestudio");			
		}else{
			Application.OpenURL("market://search?q=examplestudio");
		}
	}
	/// <summary>
	/// Shows or hides the Facebook and Twitter buttons together on each click; socialToggle flips
	/// alongside ShowingSocial.
	/// </summary>
	public void Social()
	{
		if (ShowingSocial == true) {
			ShowingSocial = false;
		} else {
			ShowingSocial = true;
		}
		fb.gameObject.SetActive (ShowingSocial);
		Twitter.gameObject.SetActive (ShowingSocial);

		socialToggle = !socialToggle;
	}
	public void Fb()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Facebook");
		Application.OpenURL("https://www.facebook.com/ExampleStudio/");
	}
	public void Tweet()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Twitter");
		Application.OpenURL("https://twitter.com/ExampleStudio");
	}
	/// <summary>
	/// Normal mode has no unlock check and always advances.
	/// </summary>
	public void NormalModeClicked()
	{
		UserPrefs.GameMode = UserPrefs.GAME_MODE.NORMAL;
		GAManager.Instance.LogDesignEvent("MainMenu:NormalMode");
		MenuManager.Instance.SwitchNextMenu();
		if (UserPrefs.isSound)
			SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
    }
	/// <summary>
	/// Fun mode uses slot 2 of modesUnlockArray and Invincible slot 3, while Free and Kids share
	/// slot 1.
	/// </summary>
	public void FunModeClicked()
	{
		if (UserPrefs.modesUnlockArray[2])
		{
			UserPrefs.GameMode = UserPrefs.GAME_MODE.FUN;
			GAManager.Instance.LogDesignEvent("MainMenu:FunMode");
			MenuManager.Instance.SwitchNextMenu();
			if (UserPrefs.isSound)
				SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
		}else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode = UserPrefs.GAME_MODE.FUN;
		}
	}

	public void FreeModeClicked()
	{
		if (UserPrefs.modesUnlockArray[1])
		{
			UserPrefs.GameMode = UserPrefs.GAME_MODE.FREE;
			GAManager.Instance.LogDesignEvent("MainMenu:FreeMode");
			MenuManager.Instance.SwitchNextMenu();
			if (UserPrefs.isSound)
				SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode = UserPrefs.GAME_MODE.FREE;
		}
	}

	public void KidsModeClicked()
	{
		if (UserPrefs.modesUnlockArray [1])
		{
			UserPrefs.GameMode = UserPrefs.GAME_MODE.KIDS;
			GAManager.Instance.LogDesignEvent("MainMenu:KidsMode");
			MenuManager.Instance.SwitchNextMenu();
			if (UserPrefs.isSound)
				SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
		} 
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode = UserPrefs.GAME_MODE.KIDS;
		}
	}

	public void InvincibleModeClicked()
	{
		if (UserPrefs.modesUnlockArray[3]) 
		{
			UserPrefs.GameMode = UserPrefs.GAME_MODE.INVINCIBLE;
			GAManager.Instance.LogDesignEvent("MainMenu:InvincibleMode");
			MenuManager.Instance.SwitchNextMenu();
			if (UserPrefs.isSound)
				SoundManager.Instance.gamePlayEffectsSource.PlayOneShot (SoundManager.Instance.buttonClickSound);
		}
		else
		{
			GameManager.Instance.ChangeState (GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode = UserPrefs.GAME_MODE.INVINCIBLE;
		}
	}
	/// <summary>
	/// Opens the unlock-all screen only while UserPrefs.isAllUnlocked is false.
	/// </summary>
	public void onClickUnlockAll()
	{
        if (!UserPrefs.isAllUnlocked)
        {
			GameManager.Instance.ChangeState (GameManager.GameState.UNLOCKALL);
		}
	}

	public void onClickQueryInventory()
	{
	}

	/// <summary>
	/// Closes the mode-unlock popup only if it is showing.
	/// </summary>
	public void onClickCross()
	{
		if (modeunlockPopup.activeSelf)
			modeunlockPopup.SetActive (false);
	}

}
