/*
 * Drives the level-complete panel. On enable it picks one of two panels by whether the level is
 * the episode's last, and on start it logs analytics, shows the reward and unlocks the next level.
 * Continue and Home both advance currentLevel, clamped to levelsPerEpisode, then load the next
 * scene or go to the main menu; Retry reloads without touching the level. Sound is restored on
 * destroy only when isSoundChanged is set.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelCompleteMenuLocalize : MonoBehaviour {
	public Text levelCompleteCash;
	public Text timeBonusCash;
	public Text totalCash;
	public GameObject nextBtn;
	public GameObject homeBtn1;
	public GameObject homebtn2;
	public GameObject Star1Filled;
	public GameObject Star2Filled;
	public GameObject Star3Filled;
	bool isSoundChanged;
    public GameObject panel1;
    public GameObject panel2;

    void OnDestroy(){
		if (isSoundChanged){
			isSoundChanged = false;
			UserPrefs.isSound = true;
		}
	}

    void OnEnable()
    {
        // panel1 is shown for any level before the last one of the episode; panel2 is shown for
        // the last level or any higher value.
        if (UserPrefs.currentLevel < Constants.levelsPerEpisode)
        {
            panel1.SetActive(true);
            panel2.SetActive(false);
        }
        else
        {
            panel2.SetActive(true);
            panel1.SetActive(false);
        }
    }

    // Use this for initialization
    void Start () {
        GAManager.Instance.LogDesignEvent("LevelComplete:Episode" + UserPrefs.currentEpisode + ":Level" + UserPrefs.currentLevel);
        // Stars are read at currentLevel - 1 because levels count from 1 while the array starts at
        // 0.
        GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "indoor", "LevelComplete", "Level" + UserPrefs.currentLevel, UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1]);
        SubMenusManager.Instance.DisableHud ();

		levelCompleteCash.text=Constants.rewardedCashAmount.ToString();

		// Unlocks the next level only when the current level is the highest unlocked in its
		// episode and not the last; e.g. with 10 per episode, unlocked 4 at level 4 becomes 5,
		// while level 10 stays.
		if(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] == UserPrefs.currentLevel && UserPrefs.currentLevel != Constants.levelsPerEpisode) {
			UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1]++;
		}
		UserPrefs.Save();
		
	}
	
	public void bttnContinueClicked() {

        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SoundManager.Instance.StopLevelCompleteSound();
        if (UserPrefs.currentLevel != Constants.levelsPerEpisode)
        {
            UserPrefs.currentLevel++;
        }

        // With 10 levels per episode, level 7 becomes 8, level 10 is left at 10, and anything
        // above 10 is clamped back to 10.
        if (UserPrefs.currentLevel > Constants.levelsPerEpisode) {
            UserPrefs.currentLevel = Constants.levelsPerEpisode;
        }

        Resources.UnloadUnusedAssets ();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		// The coroutine runs on this component, so it stops if this object is destroyed or
		// deactivated before it finishes.
		StartCoroutine (MenuManager.Instance.LoadScene (1f));
	}
	
	public void bttnHomeClicked() {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SubMenusManager.Instance.DestroyHud ();
		Resources.UnloadUnusedAssets();
        if (UserPrefs.currentLevel != Constants.levelsPerEpisode)
        {
            UserPrefs.currentLevel++;
        }
        if (UserPrefs.currentLevel > Constants.levelsPerEpisode)
        {
            UserPrefs.currentLevel = Constants.levelsPerEpisode;
        }
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}

	public void bttnTweetPressed() {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TWEETDAILOG);
	}

	void playAnimationOnLabels() {
		// MoveFrom slides each label in from 10 units right of its current x; ignoretimescale
		// keeps the tween running even when Time.timeScale is zero.
		iTween.MoveFrom(levelCompleteCash.gameObject, iTween.Hash("x", levelCompleteCash.gameObject.transform.position.x+10f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic,"ignoretimescale", true));
		iTween.MoveFrom(timeBonusCash.gameObject, iTween.Hash("x", timeBonusCash.gameObject.transform.position.x+10f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutCubic, "ignoretimescale", true));
	}
	
	void setEpisodeMessage() {
		string episodeName = string.Empty;
	}

	public void bttnRetry(){
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
		Time.timeScale = 1.0f;
        SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine (MenuManager.Instance.LoadScene (1f));
	}
}
