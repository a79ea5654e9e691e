/*
 * Drives the ads from the current game state. TapDaqInitOnMainMenu starts TapdaqManager on its
 * first call, with OnAdAvailable and OnTapDaqReady as callbacks, and OnTapDaqReady then preloads a
 * rewarded video and two cross-promotion ads. During gameplay a delayed request preloads a video
 * or an interstitial, chosen by UserPrefs.currentLevel modulo 3, and ShowTapdaqAdOnLevelEnd later
 * shows the matching kind using the same rule. Cross-promotion ads are shown and hidden through
 * the scene's TapdaqListener, whose loaded flags OnAdAvailable sets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
public class AdsManager : SingeltonBase<AdsManager>
{
	int localCount;
	public int displayAdAfterLvl = 1;
	/// <summary>
	/// Holds Time.realtimeSinceStartup at the moment the app pauses; on resume OnApplicationPause
	/// subtracts it to get timeDifference, which is compared with timeLimit (180, set in Start).
	/// </summary>
	private double pauseTime = 0;
	private double timeLimit;
	private double timeDifference = 0;
	/// <summary>
	/// True until the first setup in DisplayAd or TapDaqInitOnMainMenu clears it, so within this
	/// instance UserPrefs.Load and InitTapdaq run on that first call only.
	/// </summary>
	bool gameLaunch = true;

    TapdaqManager mgr;

    public Image overallImg;
    public Image categoryImg;

    TapdaqListener tapdaqlistner;
    public bool isLevelStart;

    // Use this for initialization
    void Start()
    {
        tapdaqlistner = FindObjectOfType<TapdaqListener>();
        pauseTime = 0;
        timeLimit = 180;
        timeDifference = 0;

        // TapDaqInitOnMainMenu may already have set mgr, so the singleton is fetched only while
        // mgr is still null.
        if (!mgr)
        {
            mgr = TapdaqManager.Instance;
        }
    }

    public void InitTD()
    {
        TapDaqInitOnMainMenu();
    }

    /// <summary>
    /// Asks about the ad kind that ShowTapdaqAdOnLevelEnd would show for this level: remainder 1
    /// checks the interstitial, remainder 2 the video, and remainder 0 (levels 3, 6, 9…) returns
    /// false. Example: level 7 gives 7 % 3 = 1, so the interstitial is checked.
    /// </summary>
    public bool isIntLoaded()
    {
        if (UserPrefs.currentLevel % 3 == 1)
        {
            return mgr.IsInterstitialAdLoaded;
        }
        else if (UserPrefs.currentLevel % 3 == 2)
        {
            return mgr.IsVideoAdLoaded;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The first switch acts on the current state. The second hides the overall cross-promotion
    /// when the previous state was MAINMENU or INTRO, unless the move is between those two.
    /// </summary>
    public void DisplayAd()
    {
        // Amazon builds show no ads here but still load UserPrefs on the first call.
        if (UserPrefs.isAmazonBuild)
        {
            if (gameLaunch)
            {
                gameLaunch = false;
                UserPrefs.Load();
            }
            return;
        }
        switch (GameManager.Instance.GetCurrentGameState())
        {
            case GameManager.GameState.MAINMENU:
						TapDaqInitOnMainMenu();
                break;

            case GameManager.GameState.EPISODEMENU:
                TapDaqInitOnMainMenu();
                break;

            case GameManager.GameState.GAMEPLAY:
						StartCoroutine(LoadAdwithDelay());
                break;

            case GameManager.GameState.CPCategory:
						// Even levels show the overall cross-promotion and odd levels the category
						// one, both through ShowCPOnLevelEnd at the large size.
						if (UserPrefs.currentLevel % 2 == 0)
						{
								ShowCPOnLevelEnd(AdTypes.CPOverAll);
						}
						else
						{
								ShowCPOnLevelEnd(AdTypes.CPCategory);
						}
                break;

            case GameManager.GameState.SHOWAD:
                ShowTapdaqAdOnLevelEnd();
                break;

        }
        switch (GameManager.Instance.GetPreviousGameState())
        {
            case GameManager.GameState.MAINMENU:
					if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.INTRO)
						{
						HideOverallCP();
					}
                break;

            case GameManager.GameState.INTRO:
                if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.MAINMENU)
                {
						HideOverallCP();
                }
                break;


        }
    }

    public void ShowRewardedVideo()
    {
        Debug.Log("Demo: Show Rewarded Video");
        // When no rewarded ad is ready, FAILED is reported and a new load starts, so a later call
        // can succeed.
        if (mgr.IsRewardedAdReady())
        {
            mgr.ShowRewardedVideo(this.RewardUser);
            // The next rewarded video is requested 1 s after one is shown.
            Invoke("LoadRewardedVideo", 1.0f);
        }
        else
        {
            GameManager.Instance.UpdateTapdaqRewardedAdStatus(GameManager.TapDaqRewardedAdsStatus.FAILED);
            mgr.LoadAd(AdTypes.Rewarded);
        }
    }

    /// <summary>
    /// Callback passed to mgr.ShowRewardedVideo; it does not read videoReward and only reports
    /// FINISHED to GameManager.
    /// </summary>
    public void RewardUser(Tapdaq.TDVideoReward videoReward)
    {
        Debug.Log("Demo: Adding Reward");
        GameManager.Instance.UpdateTapdaqRewardedAdStatus(GameManager.TapDaqRewardedAdsStatus.FINISHED);
    }

    void HideOverallCP()
    {
        if (!tapdaqlistner)
        {
            tapdaqlistner = FindObjectOfType<TapdaqListener>();
        }
        tapdaqlistner.HideOverAllCP();
    }
    /// <summary>
    /// Waits 3.5 s on level 1 and 2 s on other levels. It then requests an ad only if isLevelStart
    /// is still set, and clears the flag first, so each setting of isLevelStart yields at most one
    /// request.
    /// </summary>
    IEnumerator LoadAdwithDelay( )
    {
		if (UserPrefs.currentLevel == 1) {
			yield return new WaitForSeconds (3.5f);
		} else{
			yield return new WaitForSeconds (2.0f);
		}
        if (isLevelStart)
        {
            isLevelStart = false;
            requestForTapDaqAd();
        }
    }

    /// <summary>
    /// Preloads the ad that ShowTapdaqAdOnLevelEnd will need: remainder 2 loads a video, remainder
    /// 1 an interstitial, remainder 0 nothing. ShowCategory ends true for odd levels and false for
    /// even ones. Example: level 4 gives 4 % 3 = 1, so an interstitial loads, and 4 is even, so
    /// ShowCategory becomes false.
    /// </summary>
    void requestForTapDaqAd()
    {
        UserPrefs.ShowCategory = true;
		int currentLvl = UserPrefs.currentLevel;

		if (currentLvl % 3 == 2)
		{
			LoadVideo();
		}
		else if (currentLvl % 3 == 1)
		{
			LoadInterstitial();
		}

		if (currentLvl % 2 == 0)
		{
			UserPrefs.ShowCategory = false;
		}
		else {
			UserPrefs.ShowCategory = true;
		}
    }

    public bool IsRewardedVideoAvail()
    {
        return mgr.IsRewardedAdReady();
    }

    public void ShowCPOnLevelEnd(AdTypes Type)
    {
        Debug.Log("Demo: Show OverallOnLevelEnd");
        tapdaqlistner.ShowCrosspromotionAd(overallImg, Type, AdSizes.Large);
    }

    public void ShowOverAll()
    {
        if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
        {
            Debug.Log("Demo: Show Overall");
            if (!tapdaqlistner)
            {
                tapdaqlistner = FindObjectOfType<TapdaqListener>();
            }
            tapdaqlistner.ShowCrosspromotionAd(overallImg, AdTypes.CPOverAll, AdSizes.Small);
        }
    }

    public void OnTapDaqReady()
    {

        StartCoroutine(LoadAdsWithDelay());
    }

    /// <summary>
    /// Waits one frame, loads the rewarded video and the large overall cross-promotion, then loads
    /// the category cross-promotion 3 s later.
    /// </summary>
    IEnumerator LoadAdsWithDelay()
    {
        yield return null;
        LoadRewardedVideo();
        mgr.LoadCrossPromotion(AdTypes.CPOverAll, AdSizes.Large);
        yield return new WaitForSeconds(3.0f);
        mgr.LoadCrossPromotion(AdTypes.CPCategory, AdSizes.Large);
    }

    public void ShowInterstitialOnMainmenuPlay()
    {
        ShowInterstitial();
        Invoke("LoadInterstitial", 1.0f);
    }
    /// <summary>
    /// Shows the interstitial after 1 s; unlike ShowInterstitialOnMainmenuPlay, it queues no
    /// reload.
    /// </summary>
    public void ShowInterstitialOnLevelStart()
    {
        Invoke("ShowInterstitial", 1.0f);
    }
    void OnApplicationPause(bool status) {
		if (status)
		{
			pauseTime = Time.realtimeSinceStartup;
		}
		else
		{
			timeDifference = Time.realtimeSinceStartup - pauseTime;
			if (timeDifference >= timeLimit)
			{
			}

		}
	}

    /// <summary>
    /// Records in the listener's flags which cross-promotion has loaded; a large overall load sets
    /// the small flag too. Any overall ad that arrives while the main menu is showing is displayed
    /// at once at the small size.
    /// </summary>
    public void OnAdAvailable(AdTypes type, AdSizes size)
    {
        Debug.Log("Demo: Ad Is Available");

        if (type == AdTypes.CPOverAll && size == AdSizes.Small)
        {
            tapdaqlistner.OverCploadedSmall = true;
        }
        if (type == AdTypes.CPOverAll && size == AdSizes.Large)
        {
            tapdaqlistner.OverCploadedLarge = true;
            tapdaqlistner.OverCploadedSmall = true;
        }
        else if (type == AdTypes.CPCategory)
        {
            tapdaqlistner.CategoryCploaded = true;
        }

        if (type == AdTypes.CPOverAll)
        {
            if (size == AdSizes.Large || size == AdSizes.Small)
            {
                if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
                {
                    tapdaqlistner.ShowCrosspromotionAd(overallImg, AdTypes.CPOverAll, AdSizes.Small);
                }
            }
        }
    }

    public void LoadRewardedVideo()
    {
        if (!mgr.IsRewardedAdReady())
        {
            mgr.LoadAd(AdTypes.Rewarded);
        }
    }

    /// <summary>
    /// The first call loads UserPrefs and starts Tapdaq with both callbacks. Later calls only show
    /// the overall cross-promotion after 0.5 s, and ShowOverAll does nothing unless the main menu
    /// is still showing.
    /// </summary>
    void TapDaqInitOnMainMenu()
    {
		if (gameLaunch)
		{
			gameLaunch = false;
			UserPrefs.Load ();
			if (!mgr)
			{
				mgr = TapdaqManager.Instance;
			}
			mgr.InitTapdaq(OnAdAvailable, OnTapDaqReady);
		} else {
			Invoke("ShowOverAll", 0.5f);
		}
    }

    public void LoadInterstitial()
    {
        Debug.Log("Demo: Load Interstitial");
        mgr.LoadAd(AdTypes.Interstitial);
    }

    public void LoadVideo()
    {
        Debug.Log("Demo: Request Video");
        mgr.LoadAd(AdTypes.Video);
    }

    public void ShowInterstitial()
    {
        Debug.Log("Demo: Show Interstitial");
        mgr.ShowInterstitial();
    }

    public void ShowVideo()
    {
        Debug.Log("Demo: Show Video");
        mgr.ShowVideo();
    }

    /// <summary>
    /// Shows the level ad only when its kind is loaded, and in every case preloads the next one 2 s
    /// later through requestForTapDaqAd.
    /// </summary>
    public void ShowAdOnActivityStart()
    {
        Debug.Log("GT >> ShowAdOnActivityStart");
        if (isIntLoaded())
        {
            ShowTapdaqAdOnLevelEnd();
        }
        
        Invoke("RequestAdAfterActivityStart", 2.0f);
    }

    void RequestAdAfterActivityStart()
    {
        Debug.Log("GT >> RequestAdAfterActivityStart");
        requestForTapDaqAd();
    }

    /// <summary>
    /// Every branch resets Time.timeScale to 1, including remainder 0, where no ad is shown.
    /// </summary>
    void ShowTapdaqAdOnLevelEnd()
    {
        int currentLvl = UserPrefs.currentLevel;
        if (currentLvl % 3 == 2)
        {
            Time.timeScale = 1;
            ShowVideo();
        }
        
        else if (currentLvl % 3 == 1)
        {
            Time.timeScale = 1;
            ShowInterstitial();
        }
        else
        {
            Time.timeScale = 1;
        }
    }

	/// <summary>
	/// The flag is set and saved only while it is still false; later calls do nothing.
	/// </summary>
	public void removeAds()
	{
		if(!UserPrefs.isIgnoreAds)
		{
			UserPrefs.isIgnoreAds = true;
			UserPrefs.Save ();
		}
	}
}
