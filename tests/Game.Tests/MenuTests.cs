/*
 * Menu-flow tests that start the menu scene through MenuPlay and press UI listener methods
 * directly, stepping the host between presses. They check GameManager's state, popups found by
 * their "(Clone)" name, and the UserPrefs and PlayerPrefs values. A Host.Reset inside a test acts
 * as the next launch: the prefs folder outlives it, so values saved before it are read back after
 * it. Coin amounts follow from the starting 1000 coins that the launch test shows.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using GameAnalyticsSDK;
using static MenuPlay;
using State = GameManager.GameState;
using Sound = GameManager.SoundState;

public class MenuTests : GameTest
{
    [Fact]
    public void ChangeStateReachesSubMenusManagerWhichShowsTheHud()
    {
        GameObject hud = null;
        // Make adds all five managers before any of them wakes. The HUD made next is inactive from
        // the start.
        Make("Managers", null, typeof(GameManager), typeof(AdsManager), typeof(SubMenusManager), typeof(GAManager), typeof(TapdaqListener));
        Make("HUD", go => { hud = go; go.SetActive(false); });
        // ChangeState to GAMEPLAY reaches SubMenusManager, which turns the registered HUD on.
        SubMenusManager.Instance.SetHud(hud);

        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);

        Assert.True(hud.activeSelf);
        Assert.Equal(GameManager.GameState.GAMEPLAY, GameManager.Instance.GetCurrentGameState());
    }

    [Fact]
    public void LaunchSetsUpOnceLoadsPrefsStartsAdsAndShowsTheBalance()
    {
        UserPrefs.modesUnlockArray[2] = true;
        UserPrefs.Save();
        UserPrefs.modesUnlockArray[2] = false; // saved by an earlier run, not yet read
        // Starting from -1 shows that Launch is what sets 60.
        Application.targetFrameRate = -1;

        Launch();
        Host.Step();

        Assert.Equal(60, Application.targetFrameRate);
        Assert.False(UserPrefs.isAppFirstLaunch);
        Assert.Contains("Design: GameLaunch:Splash", GameAnalytics.Events);
        Assert.True(UserPrefs.modesUnlockArray[2]);
        Assert.True(Find<TapdaqListener>().OverCploadedLarge);
        Assert.Equal(State.MAINMENU, Now);
        // After launch the main menu shows the starting balance of 1000 coins.
        Assert.Equal("1000", Find<MainMenuEventListner>().coinsLabel.text);

        PlayerPrefs.Save(); // as quitting does
        // After the saved prefs, this second launch leaves the frame rate at -1. The events still
        // hold just one GameLaunch entry, so the first-launch setup does not run again.
        Host.Reset(); // the next launch
        Application.targetFrameRate = -1;
        Launch();
        Assert.Equal(-1, Application.targetFrameRate);
        Assert.Single(GameAnalytics.Events, e => e.Contains("GameLaunch"));
    }

    [Fact]
    public void MainMenuOpensSettingsShopLinksAndModes()
    {
        Launch();
        var main = Find<MainMenuEventListner>();

        main.ShowSettings();
        Host.Step();
        Assert.Equal(State.LEVELSETTINGS, Now);
        string urls = Printed(() => { main.MoreGames(); main.Fb(); main.Tweet(); Find<LevelSettingsMenuEventListner>().PrivacyPolicy(); });
        // Each of the four links prints "OpenURL: " once, so splitting the output gives 5 pieces
        // and 5 − 1 = 4.
        Assert.Equal(4, urls.Split("OpenURL: ").Length - 1);
        Find<LevelSettingsMenuEventListner>().HideMenu();
        main.ShowShopMenu();
        Host.Step();
        // Opening the shop after HideMenu leaves only the Store popup. Its back button returns to
        // MAINMENU.
        Assert.Null(Popup("Settings"));
        Assert.NotNull(Popup("Store"));
        Find<StoreMenuEventListner>().BackBtn();
        Host.Step();
        Assert.Equal(State.MAINMENU, Now);

        main.FunModeClicked(); // locked: the unlock screen offers a video
        Host.Step();
        Assert.Equal(State.UNLOCKMODES, Now);
        Assert.NotNull(Popup("UnlockModes"));
        // The unlock screen keeps the chosen mode in a static field of its listener.
        Assert.Equal(UserPrefs.GAME_MODE.FUN, UnlockModesEventListner.mode);
        Find<UnlockModesEventListner>().OnClickCross();
        Host.Step();
        Assert.Null(Popup("UnlockModes"));
        Assert.True(Page(0).activeSelf);

        // With index 2 unlocked, the fun-mode button sets the game mode and moves from page 0 to
        // page 1 at once, with no step in between.
        UserPrefs.modesUnlockArray[2] = true;
        main.FunModeClicked();
        Assert.Equal(UserPrefs.GAME_MODE.FUN, UserPrefs.GameMode);
        Assert.True(Page(1).activeSelf && !Page(0).activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SettingsAndPauseTogglesPersistAndChangeTheirSprites()
    {
        Launch();
        AudioSource effects = SoundManager.Instance.gamePlayEffectsSource, music = SoundManager.Instance.GetComponent<AudioSource>();
        Find<MainMenuEventListner>().ShowSettings();
        Host.Step();
        var settings = Find<LevelSettingsMenuEventListner>();
        settings.ChangeControlToSteer();
        settings.SwitchToSecondaryControls();
        settings.ToggleSound();
        settings.ToggleMusic();
        settings.ChangeRestoLow();
        // The low setting leaves quality level 1, read through the non-public static field level.
        Assert.Equal(1, typeof(QualitySettings).GetField("level", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
        // Sprite names show each toggle's state. Sound and music are off, and steering has
        // replaced touch.
        Assert.Equal("sound-off music-off steer-on touch-off", Sprites(settings.SoundBtn, settings.MusicBtn, settings.steerControl, settings.touchControl));
        Assert.True(settings.secondaryControls.activeSelf && !settings.primaryControls.activeSelf);
        Assert.True(effects.mute && music.mute);
        settings.ToggleSound(); // back on: the effects are heard again
        Assert.False(effects.mute);
        settings.HideMenu();

        // The pause menu starts from the prefs the settings left: sound on again, music off.
        GameManager.Instance.ChangeState(Sound.BUTTONCLICKSOUND, State.PAUSED);
        Host.Step();
        var pause = Find<PauseMenuEventListner>();
        Assert.Equal("sound-on music-off", Sprites(pause.SoundBtn, pause.musicBtn));
        pause.ChangeControlToTilt();
        pause.SwitchToPrimaryControls();
        pause.ToggleMusic();
        Assert.Equal("music-on tilt-on steer-off", Sprites(pause.musicBtn, pause.tiltControl, pause.steerControl));
        Assert.True(pause.primaryControls.activeSelf && !pause.secondaryControls.activeSelf);
        Assert.False(music.mute);

        Host.Reset(); // the saved prefs, as the next run reads them
        Assert.True(UserPrefs.isSound && UserPrefs.isMusic && UserPrefs.isPrimaryControls);
        // After the reset, the prefs read back have sound, music and primary controls on, and an
        // accelerometer factor of 1.
        Assert.Equal(1, UserPrefs.accelerometerFactor);
    }

    [Fact]
    public void LevelButtonsShowLocksAndStarsAndAVideoUnlocksTheNextLevel()
    {
        // The first array entry holds the highest unlocked level, so 2 unlocks levels 1 and 2.
        // Their stars are 3 and 1.
        UserPrefs.unlockLevelsArrays[0] = 2;
        UserPrefs.starsAgainstLevel[0] = 3;
        UserPrefs.starsAgainstLevel[1] = 1;
        UserPrefs.Save();
        Launch();
        Find<MainMenuEventListner>().Play();
        Host.Step();
        Assert.Equal("unlocked 3, unlocked 1, locked 0", Shown(1) + ", " + Shown(2) + ", " + Shown(3));

        // Level 3, the one just past the unlocked ones, goes to LOCKEDLEVELUNLOCK. The video
        // raises the entry to 3, and the level then shows as unlocked with no stars.
        Level(3).OnClick(); // the next locked level: a video unlocks it
        Host.Step();
        Assert.Equal(State.LOCKEDLEVELUNLOCK, Now);
        Find<UnlockModesEventListner>().OnClickWatchVideo();
        Host.Step();
        Assert.Equal(3, UserPrefs.unlockLevelsArrays[0]);
        Assert.Equal("unlocked 0", Shown(3));
        Assert.Null(Popup("LockedLevelUnlock"));

        var pages = Page(1).GetComponent<LevelSelectionMenuManager>();
        pages.Right();
        pages.Right();
        pages.Left();
        // Two moves right and one left leave the level panel's x at -900.
        Assert.Equal(-900, pages.dragPanel.anchoredPosition.x);

        // A level two past the unlocked ones only gets the LevelNotUnlocked popup.
        Level(5).OnClick(); // further on: not yet
        Host.Step();
        Assert.NotNull(Popup("LevelNotUnlocked"));
        Find<UnlockModesEventListner>().OnClickCross();
        Level(2).OnClick();
        Host.Step();
        // An unlocked level sets currentLevel, marks the level start for ads and moves from page 1
        // to page 2.
        Assert.Equal(2, UserPrefs.currentLevel);
        Assert.True(AdsManager.Instance.isLevelStart);
        Assert.True(Page(2).activeSelf && !Page(1).activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void VehicleMenuBuysALockedVehicleWithCoinsOrShowsTheShortfall()
    {
        ToVehicles();
        var menu = Find<VehicleMenuManager>();
        menu.NextVehicle();
        menu.NextVehicle();
        menu.PreviousVehicle();
        // Starting from vehicle 1, two nexts and one previous give 1 + 1 + 1 − 1 = 2.
        Assert.Equal(2, UserPrefs.currentVehicle);
        Assert.True(menu.lockedPanel.activeSelf && !menu.playButton.activeSelf);
        Assert.Equal("2000", menu.priceLabel.text);

        // The price is 2000 against the starting 1000 coins, so the popup asks for 1000 more.
        menu.Play(); // 1000 coins: 1000 short
        Host.Step();
        Assert.StartsWith("You need 1000 more coins", Popup("OutOfCoins").GetComponentInChildren<Text>().text);
        Find<LevelOutOfCoins>().Okay();
        Host.Step();
        Assert.Null(Popup("OutOfCoins"));

        PlayerDataController.Instance.playerData.SetPlayerCash(1500);
        menu.Play();
        Host.Step();
        Assert.Contains("$ 2000", Popup("VehicleUnlock").GetComponent<VehicleUpgradeMenuListener>().msgLabel.text);
        Find<VehicleUpgradeMenuListener>().OnClickYes();
        Host.Step();
        Assert.Null(Popup("VehicleUnlock"));
        Assert.Equal(500, Cash);
        Assert.Equal("500", menu.coinsLabel.text);
        Assert.True(UserPrefs.vehicleUnlockArray[1]);
        // The unlock is also written to PlayerPrefs as a comma list, with vehicle 2 at index 1.
        Assert.StartsWith("1,1,0", PlayerPrefs.GetString("vehicleUnlockArray"));

        menu.Play();
        Host.Step(2);
        // With the vehicle unlocked, Play opens the loading popup two steps later.
        Assert.NotNull(Popup("Loading"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void VehicleMenuOpensOnTheSavedVehicle()
    {
        UserPrefs.currentVehicle = 3;
        ToVehicles();
        var menu = Find<VehicleMenuManager>();
        // The page opens on the saved vehicle's power and tool, and next goes on to 4.
        Assert.Equal("30%", menu.Powerpercentage.text);
        Assert.Equal("tool3", menu.tool.sprite.name);
        menu.NextVehicle();
        Assert.Equal(4, UserPrefs.currentVehicle);
    }

    [Fact]
    public void LoadingScreenLoadsTheCityAndStartsPlay()
    {
        ToVehicles();
        Find<VehicleMenuManager>().Play();
        Host.Step(2);
        Assert.Equal("Finish tasks to earn cash.", Popup("Loading").GetComponent<LoadingMenuEventListner>().hintText.text);
        // The loading popup shows its hint and sets isloading. After 3 seconds the city is
        // playing, the popup is gone and the flag is cleared.
        Assert.True(UserPrefs.isloading);

        Host.Run(3);
        Assert.Equal("WelviRa 1", SceneManager.GetActiveScene().name);
        Assert.Equal(State.GAMEPLAY, Now);
        Assert.Null(Popup("Loading"));
        Assert.False(UserPrefs.isloading);
        Assert.True(Find<HUDMenuEventListner>().gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PauseResumesRestartsAndExits()
    {
        ToCity();
        Find<HUDMenuEventListner>().onClickPauseButton();
        Host.Step();
        // Pausing stops time and swaps the HUD listener for the pause popup, and resume reverses
        // both.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Popup("PauseMenu"));
        Assert.Null(Find<HUDMenuEventListner>());
        Find<PauseMenuEventListner>().onClickResume();
        Host.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(State.GAMEPLAY, Now);
        Assert.Null(Popup("PauseMenu"));
        Assert.NotNull(Find<HUDMenuEventListner>());

        Find<HUDMenuEventListner>().onClickPauseButton();
        // Restart goes through the loading popup and is playing again 4 seconds later.
        Find<PauseMenuEventListner>().onClickRestart();
        Host.Step();
        Assert.NotNull(Popup("Loading"));
        Host.Run(4);
        Assert.Equal(State.GAMEPLAY, Now);
        Assert.NotNull(Find<HUDMenuEventListner>());

        Find<HUDMenuEventListner>().onClickPauseButton();
        Find<PauseMenuEventListner>().onClickExit();
        // Exit returns to the menu scene's main page in MAINMENU.
        Host.Step(2);
        Assert.Equal("MenusScene", SceneManager.GetActiveScene().name);
        Assert.Equal(State.MAINMENU, Now);
        Assert.True(Page(0).activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LevelCompletePaysOnceAdvancesAndAsksForARatingOnTheFirst()
    {
        ToCity();
        // The first completion asks for a rating before the level-complete panel appears.
        Complete(); // the first completion asks first
        Assert.Equal(State.LEVELENJOY, Now);
        Find<LevelEnjoyMenuEventListner>().onClickNo();
        Host.Step();
        Assert.True(UserPrefs.RateUsNeverClicked);
        var panel = Find<LevelComplete>();
        Assert.Equal("600", panel.totalCash.text);
        // The reward of 600 is added to the starting 1000, giving 1600, and level 2 is unlocked.
        Assert.Equal(1600, Cash);
        Assert.Equal(1600, UserPrefs.totalCoins);
        Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);

        panel.OnContinue();
        Host.Run(5);
        Assert.Equal(2, UserPrefs.currentLevel);
        Assert.Equal(State.GAMEPLAY, Now);
        // The second completion goes straight to LEVELCOMPLETE.
        Complete();
        Assert.Equal(State.LEVELCOMPLETE, Now);
        Find<LevelComplete>().OnHome();
        Host.Step(2);
        // Going home moves currentLevel to 3, and the main menu shows 1600 + 600 = 2200.
        Assert.Equal(3, UserPrefs.currentLevel);
        Assert.Equal("MenusScene", SceneManager.GetActiveScene().name);
        Assert.Equal("2200", Find<MainMenuEventListner>().coinsLabel.text);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EveryThirdCompletionAsksAndYesOpensTheRatingPage()
    {
        // At 2 the next completion does not ask and raises the counter to 3. The completion after
        // that asks.
        UserPrefs.currentLevelForRateUs = 2;
        ToCity();
        Complete();
        Assert.Equal(State.LEVELCOMPLETE, Now);
        Assert.Equal(3, UserPrefs.currentLevelForRateUs);
        GameManager.Instance.ChangeState(State.GAMEPLAY);
        Complete();
        Assert.NotNull(Popup("LevelEnjoy"));
        string url = Printed(() => Find<LevelEnjoyMenuEventListner>().onClickYes());
        Host.Step();
        Assert.Contains("OpenURL", url);
        // Yes opens the rating page and sets isRatesUS, and the state stays LEVELCOMPLETE.
        Assert.True(UserPrefs.isRatesUS);
        Assert.Equal(State.LEVELCOMPLETE, Now);
        Assert.NotNull(Find<LevelComplete>());
    }

    [Fact]
    public void LevelCompleteOpensTheNextLevelForTheNextRunAndRetriesTheLevel()
    {
        // At 1 the completion goes straight to the level-complete panel.
        UserPrefs.currentLevelForRateUs = 1;
        ToCity();
        Complete();
        Find<LevelCompleteMenuLocalize>().bttnRetry();
        Host.Run(1.5f);
        Assert.NotNull(Popup("Loading"));
        Host.Run(3);
        Assert.Equal(State.GAMEPLAY, Now);
        Assert.Equal(1, UserPrefs.currentLevel);
        // Retry replays level 1 and keeps the 1600 already paid.
        Assert.Equal(1600, Cash);
        Assert.Empty(Host.Exceptions);

        Host.Reset(); // the next run
        Launch();
        // The next launch still reads 1600 coins, and level 2's button is no longer locked.
        Assert.Equal(1600, Cash);
        Find<MainMenuEventListner>().Play();
        Host.Step();
        Assert.False(Level(2).lockedSprite.activeSelf);
    }

    [Fact]
    public void CrashedRetriesAndBustedGoesHome()
    {
        ToCity();
        // Retry from CRASHED passes through the loading popup and is playing again 4.5 seconds
        // after the press.
        GameManager.Instance.ChangeState(Sound.LEVELFAILSOUND, State.CRASHED);
        Host.Step();
        Find<LevelCrashMenuLocalize>().bttnRetry();
        Host.Run(1.5f);
        Assert.NotNull(Popup("Loading"));
        Host.Run(3);
        Assert.Equal(State.GAMEPLAY, Now);

        GameManager.Instance.ChangeState(State.BUSTED);
        Host.Step();
        // Home from BUSTED goes back to the menu scene in MAINMENU.
        Find<LevelBustedMenu>().bttnHome();
        Host.Step(2);
        Assert.Equal("MenusScene", SceneManager.GetActiveScene().name);
        Assert.Equal(State.MAINMENU, Now);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void OutOfTimeBuysTimeOrSkipsAndOutOfCoinsOffersVideoStoreAndHome()
    {
        ToCity();
        // SubMenusManager gets a background object before the out-of-time listener is made.
        SubMenusManager.Instance.background = new GameObject("Background");
        var time = Make("OutOfTime", null, typeof(OutOfTimeEventListner)).GetComponent<OutOfTimeEventListner>();
        Host.Step();
        time.btnFuel25Clicked();
        // Buying time costs 1000 − 850 = 150 coins and returns to GAMEPLAY, while skip goes to
        // LEVELSKIP.
        Assert.Equal(850, Cash);
        Assert.Equal(State.GAMEPLAY, Now);
        Assert.True(UserPrefs.isSound);
        time.btnSkipClicked();
        Assert.Equal(State.LEVELSKIP, Now);

        GameManager.Instance.ChangeState(State.GAMEPLAY);
        GameManager.Instance.ChangeState(State.OUTOFCOINS);
        Host.Step();
        Find<LevelOutOfCoins>().Okay();
        Host.Step();
        Assert.Equal(State.GAMEPLAY, Now);
        GameManager.Instance.ChangeState(State.OUTOFCOINS);
        Find<LevelOutOfCoins>().ShowRewardedVideo();
        Host.Step();
        // The rewarded video adds 600 to 850, giving 1450, and returns to GAMEPLAY.
        Assert.Equal(1450, Cash);
        Assert.Equal(State.GAMEPLAY, Now);
        GameManager.Instance.ChangeState(State.OUTOFCOINS);
        Find<LevelOutOfCoins>().OpenStoreMenu();
        Host.Step();
        Assert.NotNull(Popup("Store"));
        Find<StoreMenuEventListner>().BackBtn();
        Host.Step();
        // Home from the out-of-coins menu goes back to the menu scene.
        Find<LevelOutOfCoins>().HomeButton();
        Host.Step(2);
        Assert.Equal("MenusScene", SceneManager.GetActiveScene().name);
        Assert.Equal(State.MAINMENU, Now);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void NewEpisodeAndNewVehiclePopupsReturnToThePreviousState()
    {
        Launch();
        GameManager.Instance.ChangeState(State.NEWVEHICLEUNLOCKED);
        var vehicle = Make("NewVehicle", null, typeof(NewVehicleUnlockedListner)).GetComponent<NewVehicleUnlockedListner>();
        // The cross returns to MAINMENU and destroys the popup's object. Unity's == then reports
        // it as null.
        vehicle.OnClickCross();
        Host.Step();
        Assert.Equal(State.MAINMENU, Now);
        Assert.True(vehicle == null);

        GameObject overlay = null;
        Make("Carousel", go =>
        {
            go.tag = "CarouselMenu";
            overlay = new GameObject("Episode3Lock");
            // The third lock overlay stands for the third episode, which the test checks is
            // hidden.
            go.AddComponent<CarouselEventListenerNew>().lockOverlays = new[] { new GameObject(), new GameObject(), overlay };
        });
        UserPrefs.currentFontEpisode = 1;
        GameManager.Instance.ChangeState(State.NEWEPISODEUNLOCKED);
        var episode = Make("NewEpisode", go => go.AddComponent<NewEpisodeUnlocked>().lblEpisodeName = go.AddComponent<UILabel>()).GetComponent<NewEpisodeUnlocked>();
        episode.LevelUnlockedOk();
        Host.Step();
        // After OK the third episode is unlocked and its overlay hidden. The popup's object is
        // destroyed and the state is MAINMENU.
        Assert.Equal(3, UserPrefs.unlockedEpisodeNumber);
        Assert.False(overlay.activeSelf);
        Assert.Equal(State.MAINMENU, Now);
        Assert.True(episode == null);
    }

    static string Shown(int level)
    {
        // Gives "locked" or "unlocked" followed by the number of active stars, for example
        // "unlocked 3".
        var button = Level(level);
        return (button.lockedSprite.activeSelf ? "locked " : "unlocked ") + Array.FindAll(button.Stars, s => s.activeSelf).Length;
    }

    static string Sprites(params UnityEngine.UI.Image[] images)
    {
        // Joins the images' sprite names with single spaces, in the order given.
        return string.Join(" ", Array.ConvertAll(images, i => i.sprite.name));
    }

    static void Complete()
    {
        // Completes the level with the success sound, then one step to let the popup appear.
        GameManager.Instance.ChangeState(Sound.LEVELSUCCESSSOUND, State.LEVELCOMPLETE);
        Host.Step();
    }

    static T Add<T>(GameObject parent) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }
}

// Drives the game as the start program does: the menu scene, its pages and popups, the way into the city.
static class MenuPlay
{
    public static void Launch()
    {
        // Same start as the indoor tests: register the scenes, load the menu scene and step twice.
        Scenes.Register();
        SceneManager.LoadScene("MenusScene");
        Host.Step(2);
    }

    // Main menu → level 1 → the vehicle page.
    public static void ToVehicles()
    {
        Launch();
        Find<MainMenuEventListner>().Play();
        Host.Step();
        Level(1).OnClick();
        Host.Step();
    }

    // ... → vehicle 1 → the city, playing, the level's ad loaded.
    public static void ToCity()
    {
        ToVehicles();
        Find<VehicleMenuManager>().Play();
        // Six seconds cover the 3 seconds of loading that the loading-screen test waits for, with
        // time to spare.
        Host.Run(6);
    }

    /// <summary>
    /// Returns the first active object of the type, or null if there is none. The tests use that
    /// null to check that a listener has gone.
    /// </summary>
    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public static GameManager.GameState Now { get { return GameManager.Instance.GetCurrentGameState(); } }

    public static long Cash { get { return PlayerDataController.Instance.playerData.GetPlayerCash(); } }

    /// <summary>
    /// Prefab copies are named with a "(Clone)" suffix, and Find only sees active objects. So a
    /// hidden or destroyed popup gives null.
    /// </summary>
    public static GameObject Popup(string name) { return GameObject.Find(name + "(Clone)"); }

    /// <summary>
    /// In these tests, page 0 is the main menu, page 1 the level selection and page 2 the vehicles.
    /// </summary>
    public static GameObject Page(int index) { return MenuManager.Instance.menus[index]; }

    /// <summary>
    /// Level buttons are children of "Levels" on page 1, each named by its number.
    /// </summary>
    public static LevelSelectionMenuListnerNew Level(int number)
    {
        return Page(1).transform.Find("Levels/" + number).GetComponent<LevelSelectionMenuListnerNew>();
    }

    // What the action printed (links opened print their URL).
    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // The finally puts the console back even when the action throws, so later output is not
        // captured.
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
