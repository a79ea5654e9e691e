/*
 * Collects game-wide settings. Compile-time const values cover display, store packages, links,
 * scenes and level counts, while mutable public static fields act as shared session state, such as
 * the mission index, kill counters, task timing and control flags. Static fields live as long as
 * the app domain, so values set in one scene are still there after another loads unless code
 * resets them.
 */
using UnityEngine;

public class Constants {

    /// <summary>
    /// Every member is static or const, so the constructor does nothing and no instance is needed
    /// to use them.
    /// </summary>
    public Constants()
    {}

	//Display
	public const float SCREEN_WIDTH = 1024.0f;
	public const float SCREEN_HEIGHT = 768.0f;

    public const int TIME_TO_SHOW_AD = 3;

	//InApp
	public const string CURRENCY_TYPE_COIN = "Coins";
	public const string INAPP_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	public const string INAPP_CURRENCY = "USD";

	/// <summary>
	/// Package prices, product ids, display amounts and coin counts line up by package number.
	/// Package 1 is the largest at 150000 coins, but its product id ends in 5, so the digit in the
	/// id runs opposite to the package number.
	/// </summary>
	public const string Coins_Package1Price = "19.99";
	public const string Coins_Package2Price = "9.99";
	public const string Coins_Package3Price = "3.99";
	public const string Coins_Package4Price = "1.99";
	public const string Coins_Package5Price = "0.99";
	public const string PACKAGE_1 = "roag.coins5";
	public const string PACKAGE_2 = "roag.coins4";
	public const string PACKAGE_3 = "roag.coins3";
	public const string PACKAGE_4 = "roag.coins2";
	public const string PACKAGE_5 = "roag.coins1";
	/// <summary>
	/// Display strings with thousands separators for the matching integer coin counts below.
	/// </summary>
	public const string PACKAGE_1_AMOUNT = "150,000";
	public const string PACKAGE_2_AMOUNT = "60,000";
	public const string PACKAGE_3_AMOUNT = "20,000";
	public const string PACKAGE_4_AMOUNT = "7,500";
	public const string PACKAGE_5_AMOUNT = "2,500";
	public const int  PACKAGE_1_Coins = 150000;
	public const int  PACKAGE_2_Coins = 60000;
	public const int  PACKAGE_3_Coins = 20000;
	public const int  PACKAGE_4_Coins = 7500;
	public const int  PACKAGE_5_Coins = 2500;


	//Game Conatants
	public const string tweet = "Loving this #mobile #game from @samplestudio {0} $smpl";
	public const string bitlyLink = "http://bit.ly/placeholder";

	public const string receiptVerifySandboxURL = "http://203.0.113.10/inapp/receipt/Verification";
	public const string receiptVerifyLiveURL = "http://203.0.113.10/inapp/index.php/api/inapp/verify2";
	public const string IAP_secret_key = "YOUR_IAP_SECRET_KEY";
	public const int iOS_IAP_Verification_ID = 105;
	public const bool isMarketReadyBuild = true;


	public const string BundleID = "com.samplestudio.americangangster.crimecity";
	public const string GAME_NAME = "Rise of American Gangster";
	public const string FACEBOOK_LINK = "https://www.facebook.com/samplestudio/";
	public const string TWITTER_LINK = "https://twitter.com/samplestudio"; 
	public const string PRIVACY_POLICY_LINK = "http://www.studio.example/privacy";
	public const string AMAZON_RATEUS_LINK = "amzn://apps/android?p=com.samplestudio.americangangster.crimecity";
	public const string IOS_RATEUS_LINK = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_STORE_ID?at=YOUR_AFFILIATE_TOKEN";
	public const string IOS7_RATEUS_LINK = "itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID?at=YOUR_AFFILIATE_TOKEN";
	public const string ANDROID_RATEUS_LINK = "market://details?id=com.samplestudio.americangangster.crimecity";
	public const string ANDROID_MOREGAMES_LINK = "market://search?q=samplestudio";
	public const int COINSTOSKIPLEVEL = 500;

	public static bool IsInHelicopter;
	public static bool IsInTank;
	public static int CurrentMissionIndex;
	public static int CurrentCutSceneIndex ;
    public static float AlivePoliceMen;


    /// <summary>
    /// If compared with squared magnitudes, these mean about 2.6 units for a punch (the square root
    /// of 7) and 5 units for a shot (the square root of 25).
    /// </summary>
    public static float sqrDistPunchAttack = 7f;
    public static float sqrDistShootAttack = 25f;
    public static float policeNearTimeToBust = 3f;

    public static bool isMissionStarted = true;

    public static bool isRun = true;
    public static bool userCanControl = true;

    public static int DanceBarGirlReply = 0;

    public static int PedestriansKilled = 0;
    public static int CopsKilled = 0;
    public static int CarsSnatched = 0;

    // Varaibles for Task System
    public static bool isTaskAssigned = false;
    public static TaskName currentTask = TaskName.none;
    public static float endTimeForActiveTask = 0;
    public static int GangstersKilled = 0;
    public static int rewardedCashAmount = 600;

    public static float TIME_TO_UPDATE_AI = 3f;
    /// <summary>
    /// Holds three reward amounts, so an index of 3 or more would be out of range.
    /// </summary>
    public static int[] LEVELCOMPLETEREWARD = new int[] { 300, 400, 500 };
    public static string msgLevelComplete = string.Empty;
    public static int rewardLevelComplete = 0;
    public static bool showLevelCompleteOnSceneChange = false;
    public static bool isDriveSafe = false;

    public static int allowedTotalCarHits = 3;

    public static string tagTrafficVehicle = "Vehicle";
    public static string tagPlayerVehicle = "Player";
    public static string tagPoliceVehicle = "Police";
    public static string tagPoliceMan = "Police";
    public static string tagGangster = "Gangster";

    /// <summary>
    /// Episode names and prices align by index, so episode 2 costs 5200 and episodes 1 and 4 are
    /// free.
    /// </summary>
    public static string[] episodeNameArray = new string[] {"Episode 1", "Episode 2", "Episode 3", "Episode 4"};
	public static int[] episodePriceArray = new int[] {0, 5200, 3000, 0};

	public const string SCENE_EPISODE1 = "WelviRa 1";
	public const string SCENE_EPISODE2 = "Episode_2_Arena";
	public const string SCENE_EPISODE3 = "Episode_3";
	public const string SCENE_MENU = "MenusScene";

	/// <summary>
	/// totalLevels equals levelsPerEpisode times totalEpisodes (12 x 1 = 12) and has to be kept in
	/// step by hand when either changes.
	/// </summary>
	public const int levelsPerEpisode = 12;
	public const int totalEpisodes = 1;
	public const int totalLevels = 12;

	public const string VIDEO_AD_ZONE = "defaultZone";
	public const string REWARDED_AD_ZONE = "rewardedVideoZone";

	//Out of fuel IAP
	public const int outOfFuelPackageOneCoins = 150;
	public const int outOfFuelPackageTwoCoins = 300;
	public const int outOfFuelPackageThreeCoins = 500;

	public const int outOfFuelPackageOneFuel = 20;
	public const int outOfFuelPackageTwoFuel = 50;
	public const int outOfFuelPackageThreeFuel = 90;
}
