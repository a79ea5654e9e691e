/*
 * Shows one of two rider models on the bike. Each Enable method hides the other rider's animated
 * object, shows its own, and points the bike's bikerMan setting at its own root. DisableAllDrivers
 * hides both riders and leaves that setting as it is. The BikeControl reference is only filled in
 * Awake, so these calls must come after Awake.
 */
using UnityEngine;

namespace WelviRa
{
	public class BikeAssist : MonoBehaviour 
	{
		private BikeControl bikeControl;
		public BikeDriver playerDriver;
		public BikeDriver iTSDriver;
		public GameObject wifeOnBackSeat;
		public GameObject female1;
		public GameObject female2;
		
		// Use this for initialization
		void Awake () 
		{
			bikeControl = GetComponent<BikeControl>();
		}
		
		public void EnablePlayerDriver()
		{
			iTSDriver.driverAnim.gameObject.SetActive (false);
			playerDriver.driverAnim.gameObject.SetActive (true);
			bikeControl.bikeSetting.bikerMan = playerDriver.driverRoot;
		}
		
		public void EnableITSDriver()
		{
			playerDriver.driverAnim.gameObject.SetActive (false);
			iTSDriver.driverAnim.gameObject.SetActive (true);
			bikeControl.bikeSetting.bikerMan = iTSDriver.driverRoot;
		}
		
		public void DisableAllDrivers()
		{
			iTSDriver.driverAnim.gameObject.SetActive (false);
			playerDriver.driverAnim.gameObject.SetActive (false);
		}
	}
}
