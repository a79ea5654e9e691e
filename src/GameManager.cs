/*
 * Game-state switch for a Unity game: a singleton that records the current and previous GameState,
 * hands each change to SubMenusManager to show the matching menu, and triggers ad display and
 * sound playback along the way. End-of-level states can first be diverted into a CPCategory state
 * when no interstitial is loaded, and the requested state is kept so SwitchBackToBeforeCPState can
 * replay it. It also turns store results into saved flags, analytics events and a popup, maps
 * package ids to cash, description and price, and applies rewards when a rewarded video finishes.
 * Persistent values live in UserPrefs and PlayerDataController and are usually saved right after
 * being changed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class GameManager : SingeltonBase<GameManager> {

    /// <summary>
    /// Sound events passed to ChangeState(SoundState); NONE is what an end-of-level change gets
    /// while it is diverted into CPCategory.
    /// </summary>
    public enum SoundState {
        BUTTONCLICKSOUND,
        LEVELFAILSOUND,
        LEVELSUCCESSSOUND,
        POPUPSOUND,
        VEHICLECRASHSOUND,
        VEHICLESTARTSOUND,
        MUTESOUND,
        MUTEMUSIC,
        UNMUTESOUND,
        UNMUTEMUSIC,
        IAPSUCCESSSOUND,
        APPLAUSESOUND,
        WATERSPLASHSOUND,
        IAPORUPGRADESUCCESSSOUND,
        COINSADD,
        COINSDEDUCT,
        SHOUTSOUND,
        EXPLODE,
        PICKaTHING,
        NONE
    }

    /// <summary>
    /// Menu and gameplay states; every ChangeState(GameState) call passes the chosen value on to
    /// SubMenusManager.SwitchMenu.
    /// </summary>
    public enum GameState {
        INTRO,
        MAINMENU,
        EPISODEMENU,
        MODESELECTIONMENU,
        VEHICLESELECTIONMENU,
        CRASHED,
        TIMEOVER,
        BUSTED,
        PAUSED,
        GAMEPLAY,
        RATEUS,
        LEVELENJOY,
        OUTOFCOINS,
        STORE,
        LEVELCOMPLETE,
        LEVELSKIP,
        LEVELSETTINGS,
        LEVELSHOP,
        LEVELEXIT,
        EPISODEUNLOCK,
        LOADING,
        REWARDMENU,
        UNLOCKMODES,
        UNLOCKALL,
        UNLOCKALLLEVELS,
        LOCKEDLEVELUNLOCK,
        OUTOFCOINSENGINEUPGRADE,
        OUTOFCOINSSTEERINGUPGRADE,
        OUTOFCOINSBRAKESUPGRADE,
        OUTOFCOINSTYRESUPGRADE,
        OUTOFCOINSWHEELUPGRADE,
        OUTOFCOINSHANDLINGUPGRADE,
        CONFIRMENGINEUPGRADE,
        CONFIRMSTEERINGUPGRADE,
        CONFIRMBRAKESUPGRADE,
        CONFIRMTYRESUPGRADE,
        CONFIRMCOLORUPGRADE,
        CONFIRMWHEELUPGRADE,
        CONFIRMHANDLINGUPGRADE,
        VEHICLEUNLOCK,
        DISABLEHUD,
        LEVELCONTINUE,
        GAMEPLAYEXIT,
        TWEETDAILOG,
        SHOWAD,
        NEWEPISODEUNLOCKED,
        LEVELSELECTIONMENU,
        LEVELSELECTION_SCROLLABLE,
        NOREWARD,
        REWARDEDVIDEO,
        NEWVEHICLEUNLOCKED,
        MODEUNLOCKED,
        EPISODELOCKED,
        FREECOINS,
        LEVELNOTUNLOCKED,
        REVIVE,
        LEVELOUTOFTIME,
        CPCategory
    }

    public enum TapDaqRewardedAdsStatus
    {
        /// <summary>
        /// Add loaded
        /// </summary>
        LOADED,
        /// <summary>
        /// Having been displayed
        /// </summary>
        DISPLAYED,
        /// <summary>
        /// Viewing finished
        /// </summary>
        FINISHED,
        /// <summary>
        /// Viewing skipped
        /// </summary>
        SKIPPED,
        /// <summary>
        /// Add failed
        /// </summary>
        FAILED
    }

    public delegate void StateHandler(GameState state);
    /// <summary>
    /// Together with currentGameState this forms a one-step history; GetPreviousGameState is what
    /// rewarded-video handling returns to.
    /// </summary>
    private GameState previousGameState;
    private GameState currentGameState;
    private SoundState currentSoundState;
    /// <summary>
    /// The end-of-level state and sound held back while CPCategory is shown, replayed by
    /// SwitchBackToBeforeCPState.
    /// </summary>
    private GameState beforeCPState;
    private SoundState beforeCPStateSound;
    /// <summary>
    /// Set once the CPCategory diversion has happened, so later end-of-level changes in the same
    /// session go straight through; Start resets it.
    /// </summary>
    public bool CPShown;
    public bool CPFallBack;


    /// <summary>
    /// Makes the UserPrefs.Load in ChangeState(GameState) run only on its first call.
    /// </summary>
    private bool gameLaunch = true;
    /// <summary>
    /// When false, ShowVideoAdToUser returns true without checking the saved ad time.
    /// </summary>
    public static bool	isRewardedAd = false;

    // Use this for initialization
    void Start()
    {
        // Cleared on every start, while the frame rate and quality settings below are applied only
        // on the first launch ever, since the flag is saved as false right after.
        CPShown = false;
        if (UserPrefs.isAppFirstLaunch)
        {
            GAManager.Instance.LogDesignEvent("GameLaunch:Splash");
            Application.targetFrameRate = 60;
            UserPrefs.isAppFirstLaunch = false;
            StartCoroutine(SetQuality());
        }
    }

    IEnumerator SetQuality()
    {
        // The memory threshold is in megabytes; on devices at or under 2050 the quality level is
        // left unchanged.
        if(SystemInfo.systemMemorySize > 2050)
        {
            QualitySettings.SetQualityLevel(5);
        }
        yield return new WaitForEndOfFrame();
    }

    public GameState GetCurrentGameState() {
        return currentGameState;
    }

    public GameState GetPreviousGameState()
    {
        // This getter also writes an error-level log on each call, including the one inside
        // ChangeState's rate-us counter check.
        DebugNew.LogError(previousGameState);
        return previousGameState;
    }

    public void SetPreviousGameState(GameState state)
    {
        previousGameState = state;
    }

    public void SetCurrentGameState(GameState state)
    {
        currentGameState = state;
    }

    public SoundState GetSoundState() {
        return currentSoundState;
    }

    /// <summary>
    /// When leaving CPCategory, GAMEPLAY is recorded as the previous state instead, so going back
    /// never returns to the ad placeholder.
    /// </summary>
    private void SetGameState(GameState state) {

        if (currentGameState == GameState.CPCategory)
        {
            currentGameState = GameState.GAMEPLAY;
        }


        previousGameState = currentGameState;
        currentGameState = state;
    }
    private void SetSoundState (SoundState state) {
        currentSoundState = state;
    }

    public void ChangeState(GameState state) {

        // The menu scene is requested before the state is recorded, so SwitchMenu below runs with
        // GAMEPLAYEXIT as the current state.
        if (state == GameState.GAMEPLAYEXIT)
        {
            Application.LoadLevel("MenusScene");
            if (UserPrefs.isSound)
            {
                SoundManager.Instance.PlayMenuBgSound();
            }
        }

        SetGameState(state);

        AdsManager.Instance.DisplayAd();

        // UserPrefs is loaded here, on the first state change, so the rate-us values read just
        // below are already loaded.
        if (gameLaunch)
        {
            gameLaunch = false;
            UserPrefs.Load();
        }

        

        // Every third completed level is turned into LEVELENJOY, unless the player has rated or
        // refused. Example: counter 3, LEVELCOMPLETE coming from GAMEPLAY becomes LEVELENJOY, and
        // since state is then no longer LEVELCOMPLETE the counter stays at 3; counter 4 is raised
        // to 5.
        if (UserPrefs.currentLevelForRateUs%3 == 0)
        {
            if (state == GameState.LEVELCOMPLETE && previousGameState != GameState.RATEUS)
            {
                if (UserPrefs.isRatesUS == false && UserPrefs.RateUsNeverClicked == false)
                {
                    // Calling SetGameState again makes LEVELCOMPLETE the previous state and
                    // LEVELENJOY the current one; the local variable is updated too so the menu
                    // switch below matches.
                    SetGameState(GameState.LEVELENJOY);
                    state = GameState.LEVELENJOY;
                }
            }
        }

        if (state == GameState.LEVELCOMPLETE && GetPreviousGameState() == GameState.GAMEPLAY)
        {
            UserPrefs.currentLevelForRateUs++;
            DebugNew.Log("currentLevelForRateUs: " + UserPrefs.currentLevelForRateUs);
        }

       
        Debug.Log("Here: " + state);
        SubMenusManager.Instance.SwitchMenu(state);
    }


    

    public void ChangeState(SoundState soundState) {
        // PlaySound takes no argument, so the state must be stored before it is called.
        SetSoundState(soundState);
        SoundManager.Instance.PlaySound();
    }

    public void ChangeState(SoundState soundState, GameState gameState) {

        bool processFinished = false;

        // Only the four end-of-level states can be diverted; any other state goes straight to the
        // sound and state change.
        if ((gameState == GameState.LEVELCOMPLETE ||
            gameState == GameState.CRASHED ||
            gameState == GameState.BUSTED ||
            gameState == GameState.TIMEOVER) )
        {

            if (currentGameState != GameState.CPCategory)
            {
                CPFallBack = false;
                // The diversion happens at most once per session: it needs no loaded interstitial
                // and CPShown still false.
                if (!AdsManager.Instance.isIntLoaded() && !CPShown)
                {
                
                    beforeCPState = gameState;
                    beforeCPStateSound = soundState;
                    gameState = GameState.CPCategory;
                    soundState = SoundState.NONE;

                   
                    // Fields are set directly instead of through ChangeState, so no menu switch,
                    // sound or rate-us logic runs for CPCategory; only DisplayAd is called.
                    previousGameState = currentGameState;
                    currentGameState = gameState;
                    CPShown = true;
                    processFinished = true;
                    AdsManager.Instance.DisplayAd();

                }
            }
        }

        if (!processFinished)
        {
            ChangeState(soundState);
            ChangeState(gameState);

            // The gameplay music starts only after the menu switch, and only for a direct change
            // to GAMEPLAY through this overload.
            if (gameState == GameState.GAMEPLAY)
            {
                SoundManager.Instance.GamePlayBgSound();
            }
        }
        
    }

   

    private void ChangeStateToCP(GameState state)
    {
    }

    public void SwitchBackToBeforeCPState()
    {
        // With CPShown true and the current state still CPCategory the diversion is skipped, so
        // the held state plays; SetGameState then records GAMEPLAY as previous.
        CPShown = true;
        ChangeState(beforeCPStateSound, beforeCPState);
    }
    public void PurchasePackage(string package)
    {
        StoreManager.Instance.PurchasePackage(package);
        GAManager.Instance.LogDesignEvent("Store:IAP:Try:" + package);
    }

    public void Restore()
    {
        StoreManager.Instance.RestoreCompletedTransactions();
    }
    /// <summary>
    /// Changes the running total and saves at once; SubtractCoins mirrors this with the opposite
    /// sign.
    /// </summary>
    public void AddCoins(int coins)
    {
        UserPrefs.totalCoins += coins;
        UserPrefs.Save();
    }

    public void AddCash(string package)
    {
        // An unknown package id leaves the value at 0, and that 0 is still passed on and saved.
        int cashValue = 0;

        if(package == "roag.coins5")
        {
            cashValue = 150000;
        }
        else if(package == "roag.coins4")
        {
            cashValue = 60000;
        }
        else if (package == "roag.coins3")
        {
            cashValue = 20000;
        }
        else if (package == "roag.coins2")
        {
            cashValue = 7500;
        }
        else if (package == "roag.coins1")
        {
            cashValue = 2500;
        }
        PlayerDataController.Instance.playerData.SetPlayerCash(cashValue);
        PlayerDataController.Instance.Save();
    }

    public void SubtractCoins(int coins)
    {
        UserPrefs.totalCoins -= coins;
        UserPrefs.Save();
    }

    public string GetInAppPackageDescription(string package)
    {
        // Same package-to-amount table as AddCash, as text; unknown ids give an empty string, so
        // the failure popup then reads "Unable to buy ".
        string retValue = string.Empty;
        if (package == "roag.coins5")
        {
            retValue = 150000 + " cash";
        }
        else if (package == "roag.coins4")
        {
            retValue = 60000 + " cash";
        }
        else if (package == "roag.coins3")
        {
            retValue = 20000 + " cash";
        }
        else if (package == "roag.coins2")
        {
            retValue = 7500 + " cash";
        }
        else if (package == "roag.coins1")
        {
            retValue = 2500 + " cash";
        }

        return retValue;
    }

    public void PurchaseProductResult(string package, bool result, string InApp_purchaseData, string InApp_signature, GameObject spinnerObj, bool isRestore = false)
    {

        // The spinner is removed first so it goes away whether the purchase succeeded or not.
        Destroy(spinnerObj);
        if (result)
        {
            UserPrefs.isCoinsPurchsed = true;
            UserPrefs.isIgnoreAds = true;

            if (isRestore)
            {

                GAManager.Instance.LogDesignEvent("PackageRestored:" + package);
            }
            else
            {
                GAManager.Instance.LogDesignEvent("PackagePurchased:" + package);
                // The price is sent in cents: "roag.coins3" parses to 3.99 and becomes 399 after
                // the cast; unknown ids report 0.
                GAManager.Instance.LogBusinessEvent((int)(GetProPackagePrices(package) * 100), "CashPack", package, InApp_purchaseData, InApp_signature);
            }

            

            UserPrefs.Save();


            if (isRestore == false)
            {
                ((Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject).GetComponent<IAPResultHandler>()).SetText(package, "Successfully bought " + GetInAppPackageDescription(package), true);
            }
            else
            {
                ((Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject).GetComponent<IAPResultHandler>()).SetText(package, "Restore Successfull", true);
            }


        }
        else
        {
            if (isRestore)
                ((Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject).GetComponent<IAPResultHandler>()).SetText(package, "Unable to restore purchases.", false);
            else
                ((Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject).GetComponent<IAPResultHandler>()).SetText(package, "Unable to buy " + GetInAppPackageDescription(package), false);
        }

        UserPrefs.Save();


    }
    private float GetProPackagePrices(string package)
    {
        float retValue = 0.0f;

        if (package == "roag.coins5")
        {
            // Parsing with the invariant culture keeps the dot as the decimal separator on devices
            // whose locale uses a comma.
            retValue = float.Parse("19.99", CultureInfo.InvariantCulture);
        }
        else if (package == "roag.coins4")
        {
            retValue = float.Parse("9.99", CultureInfo.InvariantCulture);
        }
        else if (package == "roag.coins3")
        {
            retValue = float.Parse("3.99", CultureInfo.InvariantCulture);
        }
        else if (package == "roag.coins2")
        {
            retValue = float.Parse("1.99", CultureInfo.InvariantCulture);
        }
        else if (package == "roag.coins1")
        {
            retValue = float.Parse("0.99", CultureInfo.InvariantCulture);
        }

        return retValue;
    }

    public void AddTime(float time)
    {

    }


    public static bool ShowVideoAdToUser()
    {
        if (GameManager.isRewardedAd)
        {
            try
            {
                // The saved value is a DateTime binary stored as text; if it is missing or cannot
                // be converted, the catch lets the video be shown.
                System.DateTime currentTime = System.DateTime.Now;
                System.DateTime savedTime;
                long lastTimeBinary = Convert.ToInt64(UserPrefs.adLastTime);
                savedTime = System.DateTime.FromBinary(lastTimeBinary);
                TimeSpan timeDifference = currentTime.Subtract(savedTime);
                print("Difference: " + timeDifference + "Minuts: " + timeDifference.Minutes);
                // TotalMinutes is compared, not the logged Minutes component. Example: a gap of 2
                // minutes 59 seconds gives 2.98 and returns false; 3 minutes or more returns true.
                if (timeDifference.TotalMinutes >= 3)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return true;
            }
            
        }
        else{
            return true;
        }
        

    }


    public void UpdateTapdaqRewardedAdStatus(TapDaqRewardedAdsStatus status)
    {

        DebugNew.Log("Unity Ads: Status = " + status);
        // Only FAILED and FINISHED act; LOADED, DISPLAYED and SKIPPED only log and keep the
        // current state.
        switch (status)
        {
            case TapDaqRewardedAdsStatus.FAILED:
                GAManager.Instance.LogDesignEvent("RewardedVideos:Failed");
                Instantiate(Resources.Load("MenusNew/SubMenusNew/NoVideoAvailable"));
                break;
            case TapDaqRewardedAdsStatus.FINISHED:
                GAManager.Instance.LogDesignEvent("RewardedVideos:Success");
                // The reward depends on the state that was current when the video ended, so the
                // menu that started the video decides what is granted.
                switch (GameManager.Instance.GetCurrentGameState())
                {
                    case GameState.FREECOINS:
                        PlayerDataController.Instance.playerData.SetPlayerCash(Constants.rewardedCashAmount);
                        PlayerDataController.Instance.Save();
                        break;
                    case GameState.LOCKEDLEVELUNLOCK:

                        // Episodes are counted from 1, so episode 1 raises the unlocked-level
                        // count at index 0; open level selection lists are then refreshed to show
                        // it.
                        UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]++;
                        UserPrefs.Save();
                        LevelSelectionMenuListnerNew[] levelSelectionListeners =
                            GameObject.FindObjectsOfType<LevelSelectionMenuListnerNew>();

                        foreach (LevelSelectionMenuListnerNew listener in levelSelectionListeners)
                        {
                            listener.RefreshStatus();
                        }
                        break;
                    case GameState.REVIVE:
                        WelviRa.ManagerOperations.instance.VideoAdWatchedRevivePlayer();
                        // Switching to GAMEPLAY here means the return to the previous state at the
                        // end of this method is skipped.
                        GameManager.Instance.ChangeState(GameState.GAMEPLAY);
                        break;
                    // Indices 1 to 3 map to KIDS and FREE, FUN and INVINCIBLE. Index 0 is not changed here.
                    case GameState.UNLOCKMODES:
                        if (UnlockModesEventListner.mode == UserPrefs.GAME_MODE.KIDS || UnlockModesEventListner.mode == UserPrefs.GAME_MODE.FREE)
                        {
                            UserPrefs.modesUnlockArray[1] = true;
                        }

                        if (UnlockModesEventListner.mode == UserPrefs.GAME_MODE.FUN)
                        {
                            UserPrefs.modesUnlockArray[2] = true;
                        }

                        if (UnlockModesEventListner.mode == UserPrefs.GAME_MODE.INVINCIBLE)
                        {
                            UserPrefs.modesUnlockArray[3] = true;
                        }
                        UserPrefs.Save();
                        GameObject.FindObjectOfType<MainMenuEventListner>().RefreshStatus();
                        break;
                }

                // This runs for every finished video, including states with no matching case,
                // which grant nothing.
                UserPrefs.Save();
                break;
        }



        // After a failed or finished video the game goes back to the state it was in before it.
        if ((status == TapDaqRewardedAdsStatus.FAILED || status == TapDaqRewardedAdsStatus.FINISHED) && GetCurrentGameState() != GameState.GAMEPLAY)
        {
            // The previous state comes from the one-step history, so whatever state was current
            // before the one that started the video is shown again.
            GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
        }

    }
}
