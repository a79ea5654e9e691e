/*
 * Runs the pause menu, keeping the global AudioListener volume at 0 while enabled and setting it
 * back to 1 on destroy. It toggles sound and music preferences with matching sprites, and records
 * the chosen steering scheme and control layout. It also handles restart, resume and exit; all
 * three restore the time scale, and restart and exit also clear task and scene state.
 */
using WelviRa;
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuEventListner : MonoBehaviour {

    public Image SoundBtn;
    public Image musicBtn;
	public Image touchControl;
	public Image steerControl;
	public Image tiltControl;
	public Sprite sprtTouchCntrlOn;
	public Sprite sprtTouchCntrlOff;
	public Sprite sprtSteerCntrlOn;
	public Sprite sprtSteerCntrlOff;
	public Sprite sprtTiltCntrlOn;
	public Sprite sprtTiltCntrlOff;
	public Sprite sprtSoundOn;
	public Sprite sprtSoundOff;
	
	public Sprite sprtMusicOn;
	public Sprite sprtMusicOff;
	public GameObject primaryControls;
	public GameObject secondaryControls;
	
	void Start () {
        SubMenusManager.Instance.DisableHud();
        SetSoundButtonState();
        SetMusicButtonState();
	}
	
	void OnEnable() {
        AudioListener.volume = 0;
	}

	void OnDestroy() {
        AudioListener.volume = 1.0f;
	}

	public void ChangeControlToSteer() {
		// accelerometerFactor codes are 0 steer, 1 tilt and 2 touch; InitializeControls reads the
		// same codes.
		UserPrefs.accelerometerFactor = 0;
		InitializeControls();
	}
	
	public void ChangeControlToTilt() {
		UserPrefs.accelerometerFactor = 1;
		InitializeControls();
	}
	
	public void ChangeControlToTouch() {
		UserPrefs.accelerometerFactor = 2;
		InitializeControls();
	}
	
	public void ToggleSound() {
		if(UserPrefs.isSound) {
			UserPrefs.isSound = false;
            // Each toggle flips the preference, sends the matching mute or unmute state, swaps the
            // button sprite and saves.
            GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
			SoundBtn.sprite = sprtSoundOff;
		} else {
			UserPrefs.isSound = true;
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		    SoundBtn.sprite = sprtSoundOn;
		}
		UserPrefs.Save ();
	}
	
	public void ToggleMusic() {
		if(UserPrefs.isMusic) {
			UserPrefs.isMusic = false;
            GameManager.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);

            musicBtn.sprite = sprtMusicOff;
		} else {
			UserPrefs.isMusic = true;
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
            musicBtn.sprite = sprtMusicOn;
		}
		UserPrefs.Save ();
	}

	public void SetMusicButtonState()
	{
		if(UserPrefs.isMusic) {
			musicBtn.sprite = sprtMusicOn;
		} else {
			musicBtn.sprite = sprtMusicOff;
		}
		UserPrefs.Save ();
	}

	public void InitializeControls(){
		// All three icons are set to off first, so only the chosen one shows on; a factor outside
		// 0 to 2 leaves all three off.
		Reset ();
		if (UserPrefs.accelerometerFactor == 0) {
			steerControl.sprite = sprtSteerCntrlOn;
		} else if (UserPrefs.accelerometerFactor == 1) {
			tiltControl.sprite = sprtTiltCntrlOn;
				} else if (UserPrefs.accelerometerFactor == 2) {
			touchControl.sprite = sprtTouchCntrlOn;
				}
	}

	private void Reset(){
		steerControl.sprite = sprtSteerCntrlOff;
		tiltControl.sprite = sprtTiltCntrlOff;
		touchControl.sprite = sprtTouchCntrlOff;
	}
	
	public void onClickRestart() {
        
		// Clears the assigned task and pending reward and resets the scene manager to main before
		// player data is saved.
		Constants.isTaskAssigned = false;
		Constants.currentTask = TaskName.none;
		Constants.rewardLevelComplete = 0;
        GTTSceneManager.instance.currentScene = SceneName.main;
        GTTSceneManager.instance.previousScene = SceneName.none;
       
        PlayerDataController.Instance.Save();
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save ();
		Time.timeScale = 1.0f;
		Resources.UnloadUnusedAssets();
        SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        // Undoes a mute recorded in isAudioDisabled, then spawns the loading prefab; this menu is
        // not destroyed here.
        if (UserPrefs.isAudioDisabled) {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
		Instantiate(Resources.Load("MenusNew/Loading"));
	}

	public void onClickResume() {
        UserPrefs.Save();
		Time.timeScale = 1.0f;
        // EnableHud runs before and again after the return to the earlier state, so the last call
        // made is EnableHud.
        SubMenusManager.Instance.EnableHud();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
        SubMenusManager.Instance.EnableHud();
	}
	
	public void onClickExit() {
        SoundManager.Instance.listener.enabled = true;
        Constants.isTaskAssigned = false;
        Constants.currentTask = TaskName.none;
        Constants.rewardLevelComplete = 0;
        GTTSceneManager.instance.currentScene = SceneName.main;
        GTTSceneManager.instance.previousScene = SceneName.none;
        PlayerDataController.Instance.Save();
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		Time.timeScale = 1.0f;
		Resources.UnloadUnusedAssets();
        // Exits gameplay before requesting the main menu, in the same order as the other exit
        // paths.
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	public void SetSoundButtonState()
	{
		// Called from Start to match the sound button to the stored preference; it saves
		// preferences as well.
		if(UserPrefs.isSound) {
            SoundBtn.sprite = sprtSoundOn;
		} else {
            SoundBtn.sprite = sprtSoundOff;
		}
		UserPrefs.Save ();
	}

	/// <summary>
	/// Differs from InitializeControls only by case: this one switches between the primary and
	/// secondary control panels, while InitializeControls highlights a steering icon.
	/// </summary>
	private void initializeControls(){
		if (UserPrefs.isPrimaryControls) {
			secondaryControls.SetActive(false);
			primaryControls.SetActive(true);
		} else {
			secondaryControls.SetActive(true);
			primaryControls.SetActive(false);
		}
	}

	public void SwitchToSecondaryControls(){
		// The preference is stored first so initializeControls reads the new value.
		UserPrefs.isPrimaryControls = false;
		initializeControls ();
	}

	public void SwitchToPrimaryControls(){
		UserPrefs.isPrimaryControls = true;
		initializeControls ();
	}

}
