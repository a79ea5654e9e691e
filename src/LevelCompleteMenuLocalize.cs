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
        if (UserPrefs.currentLevel < 12)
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
        SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelComplete:Episode" + UserPrefs.currentEpisode + ":Level" + UserPrefs.currentLevel);
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "indoor", "LevelComplete", "Level" + UserPrefs.currentLevel, UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1]);
        SingeltonBase<SubMenusManager>.Instance.DisableHud ();

		levelCompleteCash.text=Constants.rewardedCashAmount.ToString();

		if(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] == UserPrefs.currentLevel && UserPrefs.currentLevel != 12) {
			UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1]++;
		}
		UserPrefs.Save();
		
	}
	
	public void bttnContinueClicked() {

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SingeltonBase<SoundManager>.Instance.StopLevelCompleteSound();
        if (UserPrefs.currentLevel != 12)
        {
            UserPrefs.currentLevel++;
        }

        if (UserPrefs.currentLevel > 12) {
            UserPrefs.currentLevel = 12;
        }

        Resources.UnloadUnusedAssets ();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine (SingeltonBase<MenuManager>.Instance.LoadScene (1f));
	}
	
	public void bttnHomeClicked() {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SingeltonBase<SubMenusManager>.Instance.DestroyHud ();
		Resources.UnloadUnusedAssets();
        if (UserPrefs.currentLevel != 12)
        {
            UserPrefs.currentLevel++;
        }
        if (UserPrefs.currentLevel > 12)
        {
            UserPrefs.currentLevel = 12;
        }
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}

	public void bttnTweetPressed() {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TWEETDAILOG);
	}

	void playAnimationOnLabels() {
		iTween.MoveFrom(levelCompleteCash.gameObject, iTween.Hash("x", levelCompleteCash.gameObject.transform.position.x+10f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic,"ignoretimescale", true));
		iTween.MoveFrom(timeBonusCash.gameObject, iTween.Hash("x", timeBonusCash.gameObject.transform.position.x+10f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutCubic, "ignoretimescale", true));
	}
	
	void setEpisodeMessage() {
		string episodeName = string.Empty;
	}

	public void bttnRetry(){
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
		Time.timeScale = 1.0f;
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine (SingeltonBase<MenuManager>.Instance.LoadScene (1f));
	}
}
