// The vehicle menu's unlock popup: shows UserPrefs.POPUP_MESSAGE (the out-of-coins popup shows it too, once); yes buys the vehicle on show.
using UnityEngine;
using UnityEngine.UI;

public class VehicleUpgradeMenuListener : MonoBehaviour {

	public static int CoinsNeeded;
	public Text msgLabel;

	void Start () {
		msgLabel.text = UserPrefs.POPUP_MESSAGE;
		UserPrefs.POPUP_MESSAGE = null;
	}

	public void OnClickYes () {
		FindObjectOfType<VehicleMenuManager> ().VehiclePurchaseSuccessfull ();
		OnClickNo ();
	}

	public void OnClickNo () {
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
	}
}
