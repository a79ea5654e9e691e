/*
 * Exercises the store, billing, rewarded and interstitial ads, the crash flow, sound and analytics
 * through menus reached by MenuPlay's Launch and Find helpers. Billing is unpaid unless a test
 * installs PaidStore into Billing.InAppBilling.store. Purchase results are read through Close,
 * which checks the result popup's images and dismisses it. Analytics are checked against the
 * strings recorded in GameAnalytics.Events.
 */
using System;
using UnityEngine;
using Xunit;
using GameAnalyticsSDK;
using static MenuPlay;
using State = GameManager.GameState;
using Sound = GameManager.SoundState;

public class StoreAndAdsTests : GameTest
{
    // The billing service answering paid: only tests set it.
    class PaidStore : Billing.IBillingStore
    {
        public bool Buy(string productId, out string purchaseData, out string signature)
        {
            // Buy reports success with a fixed receipt and signature for any product.
            purchaseData = "receipt";
            signature = "signature";
            return true;
        }

        /// <summary>
        /// No owned products, so a restore has nothing to return.
        /// </summary>
        public string[] OwnedProducts() { return new string[0]; }
    }

    [Fact]
    public void StorePackagesAreRefusedUnpaidAndRestoreFindsNothing()
    {
        Launch();
        Find<MainMenuEventListner>().ShowShopMenu();
        Host.Step();
        var store = Find<StoreMenuEventListner>();
        Action[] packages = { store.Package1Pressed, store.Package2Pressed, store.Package3Pressed, store.Package4Pressed, store.Package5Pressed };
        // The cash amounts follow the same order as the package handlers above.
        string[] cash = { "2500", "7500", "20000", "60000", "150000" };
        for (int i = 0; i < 5; i++)
        {
            packages[i]();
            Assert.Equal("Unable to buy " + cash[i] + " cash", Close(false));
        }
        GameManager.Instance.Restore();
        Assert.Equal("Unable to restore purchases.", Close(false));

        // Cash stays at the starting 1000 and no purchase flag is set after five refusals and a
        // failed restore.
        Assert.Equal(1000, Cash);
        Assert.False(UserPrefs.isCoinsPurchsed);
        // A try event is logged for a package even when the purchase is refused.
        Assert.Contains("Design: Store:IAP:Try:roag.coins5", GameAnalytics.Events);
    }

    [Fact]
    public void APaidPackageIsCreditedOnceWhenItsPopupCloses()
    {
        // The paid store is installed before Launch so the store menu uses it.
        Billing.InAppBilling.store = new PaidStore();
        Launch();
        Find<MainMenuEventListner>().ShowShopMenu();
        Host.Step();
        Find<StoreMenuEventListner>().Package2Pressed();
        // Cash is unchanged when the purchase succeeds, while the ignore-ads flag is already set.
        Assert.Equal(1000, Cash);
        Assert.True(UserPrefs.isCoinsPurchsed && UserPrefs.isIgnoreAds);
        Assert.Contains(GameAnalytics.Events, e => e.StartsWith("Business: 199 "));

        Assert.Equal("Successfully bought 7500 cash", Close(true));
        // After the popup closes and five steps pass, cash is 1000 + 7500 = 8500.
        Host.Step(5);
        Assert.Equal(8500, Cash);
    }

    [Fact]
    public void RewardedVideosPayUnlockOrSayNoneIsReady()
    {
        Launch();
        // The step lets the ad service load a video before the first watch request.
        Host.Step();
        var main = Find<MainMenuEventListner>();
        main.InvincibleModeClicked();
        Find<UnlockModesEventListner>().OnClickWatchVideo(); // loaded once the ad service was ready
        Host.Step();
        Assert.True(UserPrefs.modesUnlockArray[3]);
        Assert.Equal(State.MAINMENU, Now);
        main.InvincibleModeClicked();
        Assert.Equal(UserPrefs.GAME_MODE.INVINCIBLE, UserPrefs.GameMode);

        main.FunModeClicked();
        Find<UnlockModesEventListner>().OnClickWatchVideo(); // the next one is asked for 1 s after a video
        Host.Step();
        // With no video loaded, the NoVideoAvailable popup replaces UnlockModes and closes by
        // itself within 2.5 s.
        Assert.NotNull(Popup("NoVideoAvailable"));
        Assert.Null(Popup("UnlockModes"));
        Assert.Equal(State.MAINMENU, Now);
        Host.Run(2.5f);
        Assert.Null(Popup("NoVideoAvailable"));

        Level(1).OnClick();
        Host.Step();
        State before = Now;
        Find<VehicleMenuManager>().FreeCoins();
        Host.Step();
        // Free coins pay Constants.rewardedCashAmount without changing the game state.
        Assert.Equal(1000 + Constants.rewardedCashAmount, Cash);
        Assert.Equal(before, Now);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ReviveVideoRevivesThePlayerInTheCity()
    {
        ToCity();
        var ops = WelviRa.ManagerOperations.instance;
        ops.LevelFail();
        // 2.5 s after LevelFail the game is CRASHED, with play and the map both off.
        Host.Run(2.5f);
        Assert.Equal(State.CRASHED, Now);
        Assert.False(ops.levelPlaying || ops.Map.activeSelf);

        Find<LevelCrashMenuLocalize>().btnRevive();
        Host.Run(1.5f);
        Assert.Equal(State.GAMEPLAY, Now);
        Assert.True(ops.levelPlaying && ops.Map.activeSelf && ops.HUD.gameObject.activeSelf);
        Assert.Null(Popup("LevelCrash"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AdsFollowTheLevelAndAnEndOfLevelWithoutOneShowsTheCrossPromotionOnce()
    {
        Launch();
        var ads = AdsManager.Instance;
        var tapdaq = TapdaqManager.Instance;
        foreach (int level in new[] { 1, 2, 3 })
        {
            UserPrefs.currentLevel = level;
            ads.isLevelStart = true;
            GameManager.Instance.ChangeState(State.GAMEPLAY);
            Host.Run(4);
            // Level 1 loads an interstitial, level 2 a video and level 3 neither. isIntLoaded is
            // true for levels 1 and 2, and SHOWAD clears it.
            Assert.Equal(level % 3 == 1, tapdaq.IsInterstitialAdLoaded);
            Assert.Equal(level % 3 == 2, tapdaq.IsVideoAdLoaded);
            Assert.Equal(level != 3, ads.isIntLoaded());
            GameManager.Instance.ChangeState(State.SHOWAD); // shown at the level's end
            Assert.False(ads.isIntLoaded());
        }

        GameManager.Instance.ChangeState(State.GAMEPLAY);
        // A crash with no ad loaded goes first to the CPCategory promotion state and holds back
        // the crash popup.
        GameManager.Instance.ChangeState(Sound.LEVELFAILSOUND, State.CRASHED);
        Host.Step();
        Assert.Equal(State.CPCategory, Now);
        Assert.Null(Popup("LevelCrash"));
        // Closing the promotion returns to CRASHED with its popup, and the next failure, a BUSTED
        // one, shows its popup straight away.
        GameManager.Instance.SwitchBackToBeforeCPState(); // the promotion closed
        Host.Step();
        Assert.Equal(State.CRASHED, Now);
        Assert.NotNull(Popup("LevelCrash"));
        GameManager.Instance.ChangeState(Sound.LEVELFAILSOUND, State.BUSTED);
        Host.Step();
        Assert.NotNull(Popup("LevelBusted"));
    }

    [Fact]
    public void AnAmazonBuildLoadsAndShowsNoAds()
    {
        UserPrefs.isAmazonBuild = true;
        Launch();
        AdsManager.Instance.isLevelStart = true;
        GameManager.Instance.ChangeState(State.GAMEPLAY);
        Host.Run(4);
        Assert.False(TapdaqManager.Instance.IsInterstitialAdLoaded);
        Assert.False(Find<TapdaqListener>().OverCploadedLarge);
    }

    [Fact]
    public void SoundManagerPlaysEachStateAndTheMusicHonoursMuteAndGAManagerLogs()
    {
        Launch();
        var sound = SoundManager.Instance;
        AudioSource effects = sound.gamePlayEffectsSource, music = sound.GetComponent<AudioSource>();
        // Every sound state is sent in enum order, which leaves the level success clip playing and
        // nothing muted.
        foreach (Sound state in Enum.GetValues(typeof(Sound))) GameManager.Instance.ChangeState(state);
        Assert.Same(sound.levelSuccessSound, effects.clip);
        Assert.True(effects.isPlaying && !effects.mute && !music.mute);
        sound.StopLevelCompleteSound();

        GameManager.Instance.ChangeState(Sound.BUTTONCLICKSOUND, State.GAMEPLAY);
        Assert.Same(sound.gamePlayBgSound, music.clip);
        Assert.True(music.isPlaying);
        sound.GamePlayDanceBarBgSound();
        Assert.Same(sound.danceBarBgSound, music.clip);
        GameManager.Instance.ChangeState(State.GAMEPLAYEXIT);
        Assert.Same(sound.menuBgSound, music.clip);

        GameManager.Instance.ChangeState(Sound.MUTESOUND);
        GameManager.Instance.ChangeState(Sound.MUTEMUSIC);
        Assert.True(effects.mute && music.mute);
        // With the sound and music flags off, the success sound does not play and unmuting music
        // keeps the music source muted.
        UserPrefs.isSound = false;
        UserPrefs.isMusic = false;
        GameManager.Instance.ChangeState(Sound.LEVELSUCCESSSOUND);
        GameManager.Instance.ChangeState(Sound.UNMUTEMUSIC);
        sound.GamePlayBgSound();
        Assert.False(effects.isPlaying);
        Assert.True(music.mute);

        // The log is cleared so the three calls below are the only recorded events.
        GameAnalytics.Events.Clear();
        GAManager.Instance.LogProgressionEvent(GAProgressionStatus.Complete, "indoor", "LevelComplete", "Level1", 3);
        GAManager.Instance.LogBusinessEvent(99, "CashPack", "roag.coins1", "receipt", "signature");
        GAManager.Instance.LogErrorEvent("oops");
        Assert.Equal(new[] { "Progression: Complete indoor:LevelComplete:Level1 score 3",
            "Business: 99 " + Constants.INAPP_CURRENCY + " CashPack:roag.coins1 cart Store", "Error: oops" }, GameAnalytics.Events);
    }

    // Closes the purchase result popup; returns its text.
    static string Close(bool success)
    {
        // One step lets the result popup appear before it is looked up.
        Host.Step();
        var result = Find<IAPResultHandler>();
        Assert.Equal(success, result.successImg.activeSelf);
        Assert.Equal(!success, result.failImg.activeSelf);
        result.OnClickCross();
        Host.Step();
        // The popup is gone a step after the cross is pressed, and its text is read from the
        // reference kept before.
        Assert.Null(Find<IAPResultHandler>());
        return result.msg.text;
    }
}
