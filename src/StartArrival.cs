/*
 * Runs a scripted arrival sequence only while arrivalShown is false. The player is seated in a
 * car, which drives forward and brakes. The player then gets out and walks to destPos, and the
 * House scene loads. The coroutine drives the car by setting VehicleControl inputs and the walk
 * through a temporary virtual Vertical axis.
 */
using UnityEngine;
using System.Collections;
using CnControls;
using WelviRa;

public class StartArrival : MonoBehaviour {

	public PersonController scenePlayer;
	public CarController carControl;
	public Camera cam;
	public Transform destPos;
	public HUDMenuEventListner hud;
	public GameObject canvasText;
	public GameObject goHomeButton;
	public GameObject familyChars;
	private VehicleControl vehicleController;

	// Use this for initialization
	void Start () {
		if(!UserPrefs.arrivalShown){
			scenePlayer.gameObject.SetActive (true);
			carControl.gameObject.SetActive (true);
			familyChars.gameObject.SetActive (true);
			vehicleController = carControl.GetComponent<VehicleControl> ();
			cam.gameObject.SetActive (true);
			StartCoroutine (GetCarToGarage ());
			GAManager.Instance.LogDesignEvent("Gameplay:ArrivalCutScene:Start");
		}
	}

	IEnumerator GetCarToGarage(){
		
		yield return null;
		
		hud.gameObject.SetActive (false);
		ManagerOperations.instance.joystick.SetActive (false);
		yield return new WaitForSeconds (1f);
		scenePlayer.carControl = carControl;
		scenePlayer.SitButtonPressed (false, false, false);
		if(UserPrefs.currentLevel == 1){
			GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:EnterDemoCar");
		}
		yield return new WaitForSeconds (3f);
		// Full forward throttle for three seconds, then the brake is held for 1.5 seconds.
		vehicleController.accelFwd = 1;
		vehicleController.accelBack = 0;
		vehicleController.steerAmount = 0;
		vehicleController.brake = false;
		yield return new WaitForSeconds (3f);
		vehicleController.accelFwd = 0;
		vehicleController.accelBack = 0;
		vehicleController.steerAmount = 0;
		vehicleController.brake = true;
		yield return new WaitForSeconds (1.5f);
		// The same call again is paired with the exit event, taking the player out of the car.
		scenePlayer.SitButtonPressed (false, false, false);
		if(UserPrefs.currentLevel == 1){
			GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:ExitDemoCar");
		}
		yield return new WaitForSeconds (2f);
		scenePlayer.transform.LookAt (destPos.transform);
		VirtualAxis VerticalAxis = new VirtualAxis("Vertical");
		CnInputManager.RegisterVirtualAxis(VerticalAxis);
		VerticalAxis.Value = 1;
		canvasText.SetActive(true);
		// A squared distance above 1 means the player is more than one unit away. Turning toward
		// destPos each frame keeps the axis-driven walk on course.
		while (Vector3.SqrMagnitude (scenePlayer.transform.position - destPos.position) > 1) {
			scenePlayer.transform.LookAt (destPos, Vector3.up);
			yield return null;
		}
		VerticalAxis.Value = 0;
		// The axis is set back to 0 and unregistered so it stops pushing the player forward.
		CnInputManager.UnregisterVirtualAxis(VerticalAxis);
		yield return new WaitForSeconds (1f);
		yield return new WaitForSeconds (1f);
		OnGoHomePressed ();
	}

	public void OnGoHomePressed(){
		GTTSceneManager.instance.ChangeScene(SceneName.House);
		UserPrefs.Save();
		GAManager.Instance.LogDesignEvent("Gameplay:ArrivalCutScene:GoHomePressed");
	}
}
