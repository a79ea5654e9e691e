using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Employment popup shown on first visit to the office; once accepted it is skipped on every later
/// load.
/// </summary>
public class OfficePopup : MonoBehaviour {

	public OfficeHUDScript HUD;

	// Use this for initialization
	void Start () {
		// An already employed player goes straight to the office HUD without seeing the popup.
		if (UserPrefs.isEmployed) {
			OnClickContinueButton();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickContinueButton() {
		// The flag is stored before the HUD opens, so the next Start takes the skip path.
		UserPrefs.isEmployed = true;
		HUD.gameObject.SetActive (true);
		HUD.PlayerController.SetActive (true);
		gameObject.SetActive(false);
	}

}
