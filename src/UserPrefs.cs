// The player's settings and progress, kept in PlayerPrefs; the money is PlayerDataController's cash.
using UnityEngine;

public static class UserPrefs {

	public enum GAME_MODE { NORMAL, FUN, FREE, KIDS, INVINCIBLE }

	// Not saved: this run's state and the build flag.
	public static bool isloading, isActivity, isWithPedistrian, ShowCategory, isAmazonBuild;
	/// <summary>
	/// Starts true on every run because, unlike the arrays below, it is never read from
	/// PlayerPrefs.
	/// </summary>
	public static bool isRun = true;
	public static int PedistrianNumber, adCounter, currentFontEpisode;
	public static string POPUP_MESSAGE;
	public static GAME_MODE GameMode;
	/// <summary>
	/// Eight prices, so on first launch vehicleUnlockArray gets eight slots, one per price.
	/// </summary>
	public static readonly int[] vehiclePriceArray = { 0, 2000, 4000, 6000, 8000, 10000, 12000, 15000 };

	// Saved: levels open per episode, stars per level, modes (0 NORMAL, 1 FREE/KIDS, 2 FUN, 3 INVINCIBLE), vehicles.
	public static int[] unlockLevelsArrays, starsAgainstLevel;
	public static bool[] modesUnlockArray, vehicleUnlockArray;

	/// <summary>
	/// C# runs this before the first use of any UserPrefs member, so the first touch of the class
	/// reads PlayerPrefs and Constants.
	/// </summary>
	static UserPrefs () {
		Load ();
	}

	/// <summary>
	/// Rereads every array from PlayerPrefs, so changes made to the arrays since the last Save are
	/// dropped.
	/// </summary>
	public static void Load () {
		InitLevelsArray ();
		// Four slots, one for each saved mode group in the comment above.
		modesUnlockArray = Bools ("modesUnlockArray", 4);
		vehicleUnlockArray = Bools ("vehicleUnlockArray", vehiclePriceArray.Length);
	}

	public static void InitLevelsArray () {
		// One entry per episode, each starting at 1, and one star count per level, each starting
		// at 0.
		unlockLevelsArrays = Ints ("unlockLevelsArrays", Constants.episodeNameArray.Length, 1);
		starsAgainstLevel = Ints ("starsAgainstLevel", Constants.totalLevels, 0);
	}

	/// <summary>
	/// Arrays are stored as comma-joined text: {1,3,0} becomes "1,3,0", and bools are written as 1
	/// or 0. PlayerPrefs.Save also writes to disk the single keys that the properties below have
	/// set.
	/// </summary>
	public static void Save () {
		PlayerPrefs.SetString ("unlockLevelsArrays", string.Join (",", unlockLevelsArrays));
		PlayerPrefs.SetString ("starsAgainstLevel", string.Join (",", starsAgainstLevel));
		PlayerPrefs.SetString ("modesUnlockArray", string.Join (",", System.Array.ConvertAll (modesUnlockArray, b => b ? 1 : 0)));
		PlayerPrefs.SetString ("vehicleUnlockArray", string.Join (",", System.Array.ConvertAll (vehicleUnlockArray, b => b ? 1 : 0)));
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// A saved string decides the length: "2,1" gives {2,1} even when length is 5. Only a missing
	/// or empty key uses length and initial. int.Parse throws on any entry that is not a whole
	/// number.
	/// </summary>
	static int[] Ints (string key, int length, int initial) {
		int[] values = new int[length];
		// GetString gives an empty string for a missing key, which sends the read to the default
		// branch.
		string saved = PlayerPrefs.GetString (key);
		if (saved.Length > 0) {
			values = System.Array.ConvertAll (saved.Split (','), int.Parse);
		} else {
			for (int i = 0; i < length; i++) values[i] = initial;
		}
		return values;
	}

	// Index 0 (the first mode, the first vehicle) is open from the start.
	static bool[] Bools (string key, int length) {
		// Only a stored 1 reads as true; any other number reads as false.
		int[] values = Ints (key, length, 0);
		// Overwrites whatever was saved, so even a stored 0 at index 0 reads as unlocked.
		values[0] = 1;
		return System.Array.ConvertAll (values, v => v == 1);
	}

	static bool Get (string key, bool defaultValue) {
		// Flags are stored as ints, and the default is used only when the key is absent.
		return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
	}

	static void Set (string key, bool value) {
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}

	static PlayerData Data {
		// Each access looks up the controller's current instance, so PlayerDataController.Instance
		// must exist before coins or weapons are read.
		get { return PlayerDataController.Instance.playerData; }
	}

	public static int totalCoins {
		// The cash is cast to int, so the getter returns a whole number.
		get { return (int)Data.GetPlayerCash (); }
		set {
			// Passes the change, not the new total. With cash at 500, setting 300 passes 300 - 500
			// = -200. The player data is then saved at once.
			Data.SetPlayerCash (value - Data.GetPlayerCash ());
			PlayerDataController.Instance.Save ();
		}
	}

	public static bool HasWeapon () {
		// Returns true as soon as one weapon is equipped; an empty list gives false.
		foreach (PlayerWeaponSerialized weapon in Data.WeaponsList) {
			if (weapon.weaponState == PlayerDataController.WEAPON_STATE.EQUIPED) return true;
		}
		return false;
	}

	/// <summary>
	/// A separate count, kept in step with the per-mission flags only by MarkMissionCleared.
	/// </summary>
	public static int ClearedMissions {
		get { return PlayerPrefs.GetInt ("ClearedMissions"); }
	}

	public static bool IsMissionCleared (int mission) {
		return Get ("MissionCleared" + mission, false);
	}

	public static void MarkMissionCleared (int mission) {
		// The guard keeps repeats from counting twice: clearing mission 3 twice raises
		// ClearedMissions by one.
		if (!IsMissionCleared (mission)) {
			Set ("MissionCleared" + mission, true);
			PlayerPrefs.SetInt ("ClearedMissions", ClearedMissions + 1);
			// Save flushes the new flag and count to disk along with the arrays.
			Save ();
		}
	}

	/// <summary>
	/// Read only; nothing in UserPrefs writes this key.
	/// </summary>
	public static string adLastTime {
		get { return PlayerPrefs.GetString ("adLastTime"); }
	}

	/// <summary>
	/// With no key stored, first launch, sound, music and primary controls read true, and the other
	/// flags read false.
	/// </summary>
	public static bool isAppFirstLaunch { get { return Get ("isAppFirstLaunch", true); } set { Set ("isAppFirstLaunch", value); } }
	public static bool isSound { get { return Get ("isSound", true); } set { Set ("isSound", value); } }
	public static bool isMusic { get { return Get ("isMusic", true); } set { Set ("isMusic", value); } }
	public static bool isAudioDisabled { get { return Get ("isAudioDisabled", false); } set { Set ("isAudioDisabled", value); } }
	public static bool isPrimaryControls { get { return Get ("isPrimaryControls", true); } set { Set ("isPrimaryControls", value); } }
	public static bool isRatesUS { get { return Get ("isRatesUS", false); } set { Set ("isRatesUS", value); } }
	public static bool RateUsNeverClicked { get { return Get ("RateUsNeverClicked", false); } set { Set ("RateUsNeverClicked", value); } }
	public static bool isCoinsPurchsed { get { return Get ("isCoinsPurchsed", false); } set { Set ("isCoinsPurchsed", value); } }
	public static bool isIgnoreAds { get { return Get ("isIgnoreAds", false); } set { Set ("isIgnoreAds", value); } }
	public static bool isAllUnlocked { get { return Get ("isAllUnlocked", false); } set { Set ("isAllUnlocked", value); } }
	public static bool arrivalShown { get { return Get ("arrivalShown", false); } set { Set ("arrivalShown", value); } }
	public static bool isEmployed { get { return Get ("isEmployed", false); } set { Set ("isEmployed", value); } }

	public static int accelerometerFactor { get { return PlayerPrefs.GetInt ("accelerometerFactor"); } set { PlayerPrefs.SetInt ("accelerometerFactor", value); } }
	public static int resolution { get { return PlayerPrefs.GetInt ("resolution"); } set { PlayerPrefs.SetInt ("resolution", value); } }
	/// <summary>
	/// Level, episode, unlocked episode and vehicle default to 1 when unset; the other ints default
	/// to 0.
	/// </summary>
	public static int currentLevel { get { return PlayerPrefs.GetInt ("currentLevel", 1); } set { PlayerPrefs.SetInt ("currentLevel", value); } }
	public static int currentEpisode { get { return PlayerPrefs.GetInt ("currentEpisode", 1); } set { PlayerPrefs.SetInt ("currentEpisode", value); } }
	public static int unlockedEpisodeNumber { get { return PlayerPrefs.GetInt ("unlockedEpisodeNumber", 1); } set { PlayerPrefs.SetInt ("unlockedEpisodeNumber", value); } }
	public static int currentVehicle { get { return PlayerPrefs.GetInt ("currentVehicle", 1); } set { PlayerPrefs.SetInt ("currentVehicle", value); } }
	public static int currentLevelForRateUs { get { return PlayerPrefs.GetInt ("currentLevelForRateUs"); } set { PlayerPrefs.SetInt ("currentLevelForRateUs", value); } }
	public static int stuntLevel { get { return PlayerPrefs.GetInt ("stuntLevel"); } set { PlayerPrefs.SetInt ("stuntLevel", value); } }
	/// <summary>
	/// Read only here, and 0 until some other code writes the key.
	/// </summary>
	public static int currentClothID { get { return PlayerPrefs.GetInt ("currentClothID"); } }
	public static int RoundRobin { get { return PlayerPrefs.GetInt ("RoundRobin"); } set { PlayerPrefs.SetInt ("RoundRobin", value); } }
	public static int OfficeRoundRobin { get { return PlayerPrefs.GetInt ("OfficeRoundRobin"); } set { PlayerPrefs.SetInt ("OfficeRoundRobin", value); } }
}
