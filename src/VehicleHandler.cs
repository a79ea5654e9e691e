/*
 * Switches on every vehicle in allVehicles once the arrival sequence has been shown; otherwise
 * they stay as placed.
 */
using UnityEngine;

public class VehicleHandler : MonoBehaviour {

	public GameObject[] allVehicles;

	// Use this for initialization
	void Start () {
		if (UserPrefs.arrivalShown) {
			ActivateVehicles ();
		}
	}

	private void ActivateVehicles(){
		for (int i = 0; i < allVehicles.Length; i++) {
			allVehicles[i].gameObject.SetActive(true);
		}
	}

}
