/*
 * Runs a vehicle selection menu. A 0-based index, currentTool, steps through toolSprites with
 * wraparound and is mirrored into the 1-based UserPrefs.currentVehicle, which the other methods
 * use to index the unlock, price and stats arrays. After each change, SetVehicleStatus refreshes
 * the coin label, shows either the play button or the locked panel with its price, and fills the
 * power bars. Play moves on only for an unlocked vehicle; otherwise BuyVehicle opens a confirm or
 * out-of-coins popup. VehiclePurchaseSuccessfull completes a purchase by taking the coins, marking
 * the vehicle unlocked, saving and refreshing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Marked serializable so the vehicles array can be filled in the Inspector.
/// </summary>
[System.Serializable]
public class MenuVehicle {
	public GameObject vehicle;
}

public class VehicleMenuManager : MonoBehaviour {
	public Text coinsLabel;
	public GameObject upgradesPanel;
	public GameObject platform;
	public GameObject lockedPanel;
	public MenuVehicle[] vehicles;
	public VehicleStats[] stats;
	[Header("Vehicle Attributes")]
	public Image engineBar;
	public Image steerBar;
	public Image accelBar;
	public Image PowerfirstHalfFill;
	public Image PowerSecondHalfFill;
	public Text Powerpercentage;

	float posy;

	//locked vehicle
	public Text priceLabel;
	public Text carlabel;
	public Image tool;
	public Sprite[] toolSprites;
	private int currentTool;
	/// <summary>
	/// Holds one power value per vehicle, indexed by currentTool, so it needs an entry for every
	/// toolSprites slot.
	/// </summary>
	float[] powerPercentages = new float[]{ 10,20,30,40,50,60,70,80};
	public GameObject playButton;
	int currentVehicleIndex;
	// Use this for initialization
	void Start () {
		coinsLabel.text = UserPrefs.totalCoins.ToString ();

		posy = platform.transform.localPosition.y;

		// Converts the stored 1-based vehicle number to the 0-based index used for sprites and
		// power values.
		currentTool = UserPrefs.currentVehicle - 1;
		tool.sprite = toolSprites [currentTool];
		SetVehicleStatus ();
	}

	public void Play () {
		if (UserPrefs.vehicleUnlockArray[UserPrefs.currentVehicle-1] ) {
			GAManager.Instance.LogDesignEvent ("VehicleSelectionMenu:Vehicle" + UserPrefs.currentVehicle + "Selected");
			MenuManager.Instance.SwitchNextMenu ();
		} else {
			BuyVehicle ();
		}
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
	}

	public void Back () {
		MenuManager.Instance.SwitchPreviousMenu ();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
	}

	public void Shop () {
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
	}

	public void FreeCoins () {
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.FREECOINS);
		GameManager.isRewardedAd = true;
		AdsManager.Instance.ShowRewardedVideo ();
	}

	public void NextVehicle () {
		// Wraps forward: with eight sprites, index 7 goes back to 0.
		currentTool = (currentTool == toolSprites.Length-1) ? (currentTool = 0) : (currentTool + 1);
		UserPrefs.currentVehicle = currentTool + 1;
		tool.sprite = toolSprites [currentTool];
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
		SetVehicleStatus ();
	}

	public void PreviousVehicle () {
		// Wraps backward: index 0 goes to the last sprite.
		currentTool = (currentTool == 0) ? (currentTool = toolSprites.Length-1) : (currentTool - 1);
		UserPrefs.currentVehicle = currentTool + 1;
		tool.sprite = toolSprites [currentTool];
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
		SetVehicleStatus ();
	}

	void SetVehicleStatus () {
		coinsLabel.text = UserPrefs.totalCoins.ToString ();
		if (UserPrefs.vehicleUnlockArray [UserPrefs.currentVehicle-1]) {
			lockedPanel.SetActive (false);
			playButton.SetActive (true);
		} else {
			lockedPanel.SetActive (true);
			playButton.SetActive (false);
			// Concatenating with string.Empty turns the integer price into text.
			priceLabel.text = string.Empty + UserPrefs.vehiclePriceArray[UserPrefs.currentVehicle-1];
		}

		// Power is drawn on two bars that each cover 50 percent. A value of 30 gives fills of 0.6
		// and 0, and a value of 70 gives 1 and 0.4.
		if (powerPercentages [currentTool] <= 50) {
			PowerfirstHalfFill.fillAmount = powerPercentages [currentTool] / 50f;
			PowerSecondHalfFill.fillAmount = 0;
		} else {
			PowerfirstHalfFill.fillAmount = 1f;
			PowerSecondHalfFill.fillAmount = (powerPercentages[currentTool] - 50) / 50;
		}

		Powerpercentage.text = powerPercentages[currentTool].ToString () + "%";
	}

	IEnumerator EnableSelectedCar () {
		yield return new WaitForEndOfFrame ();
		currentVehicleIndex = UserPrefs.currentVehicle - 1;
		for (int i = 0; i < vehicles.Length; i++) {
			if (currentVehicleIndex == i) {
				vehicles [i].vehicle.SetActive (true);
			} else {
				vehicles [i].vehicle.SetActive (false);
			}
		}
	}

	IEnumerator SetVehicleUpgradesStatus () {
		yield return new WaitForEndOfFrame ();
		engineBar.fillAmount = 0.01f * stats [UserPrefs.currentVehicle-1].topspeed;
		steerBar.fillAmount = 0.01f * stats [UserPrefs.currentVehicle-1].control;
		accelBar.fillAmount = 0.01f * stats [UserPrefs.currentVehicle-1].accel;
		carlabel.text = stats [UserPrefs.currentVehicle - 1].name;
		if (UserPrefs.vehicleUnlockArray [UserPrefs.currentVehicle-1]) {
			lockedPanel.SetActive (false);
		} else {
			lockedPanel.SetActive (true);
			priceLabel.text = string.Empty + stats [UserPrefs.currentVehicle - 1].price;
		}
	}

	public void BuyVehicle () {
		int price = UserPrefs.vehiclePriceArray[UserPrefs.currentVehicle-1];
		if (UserPrefs.totalCoins >= price) {
			UserPrefs.POPUP_MESSAGE = "Do you want to unlock \n this weapon for $ " + price + "?";
			GameManager.Instance.ChangeState (GameManager.GameState.VEHICLEUNLOCK);
		} else {
			// Stored for the out-of-coins screen; with a price of 5000 and 3200 coins this comes
			// to 1800.
			VehicleUpgradeMenuListener.CoinsNeeded = price - UserPrefs.totalCoins;
			UserPrefs.POPUP_MESSAGE = string.Format ("You need {0} more coins to unlock. \n Play more?",VehicleUpgradeMenuListener.CoinsNeeded);
			GameManager.Instance.ChangeState (GameManager.GameState.OUTOFCOINS);
		}
	}

	/// <summary>
	/// Runs after the purchase is confirmed. It subtracts the price without checking the balance
	/// itself, then unlocks, saves and refreshes so the play button replaces the locked panel.
	/// </summary>
	public void VehiclePurchaseSuccessfull () {
		GAManager.Instance.LogDesignEvent ("VehicleSelectionMenu:Vehicle" + UserPrefs.currentVehicle + "Unlocked");
		int price = UserPrefs.vehiclePriceArray[UserPrefs.currentVehicle-1];
		GameManager.Instance.SubtractCoins (price);
		UserPrefs.vehicleUnlockArray [UserPrefs.currentVehicle - 1] = true;
		UserPrefs.Save ();
		SetVehicleStatus ();
	}
}
