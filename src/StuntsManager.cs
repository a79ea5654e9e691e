/*
 * Sets up the current stunt level. It picks the level from saved progress, spawns the chosen car
 * at the level's car spawn and seats the character in it. It then starts the timed activity and
 * shows the goal message for two seconds. StuntLevel calls ActivityComplete, which saves progress
 * and the reward. instance tracks the one enabled manager.
 */
using UnityEngine;
using WelviRa;

public class StuntsManager : MonoBehaviour
{
	public static StuntsManager instance;

	public HUDMenuEventListner hud;
	public PersonController character;
	public CarController vehicle;
	public GameObject[] carPrefabs;

	public StuntLevel[] allLevels;
	private StuntLevel currentLevel;

	void Start ()
	{

		// The saved index wraps around, so with 4 levels a stored 5 becomes 1.
		UserPrefs.stuntLevel = UserPrefs.stuntLevel % allLevels.Length;
		
		currentLevel = allLevels[UserPrefs.stuntLevel];
		currentLevel.gameObject.SetActive(true);
		currentLevel.stuntsManager = this;
		
		InstantiateAndAssignPositions();
		ActivityStart ();
		if (currentLevel.istimeBasedLevel) {
			GTTInfoManager.instance.ActivateInfo (InfoState.Top, "Collect as much rings as you can");
		} else {
			GTTInfoManager.instance.ActivateInfo (InfoState.Top, "Collect All Rings");
		}
		Invoke ("DeactivateInfo", 2f);
	}

	private void DeactivateInfo(){
		GTTInfoManager.instance.DeactivateInfo ();
	}

	private void ActivityStart(){
		Constants.currentTask = TaskName.CarStunt;
		if(currentLevel.istimeBasedLevel)
		{
			Constants.endTimeForActiveTask = Time.time + currentLevel.timeGiven;
		}
		else
		{
			// Untimed levels get a fixed limit of 300 seconds.
			Constants.endTimeForActiveTask = Time.time+300;
		}
		Constants.showLevelCompleteOnSceneChange = false;
		GTTSceneManager.instance.ActivityStart ();
	}

	public void ActivityComplete () {
		UserPrefs.stuntLevel++;
		UserPrefs.Save();
		Constants.msgLevelComplete = "impressive stunts";
		// The reward uses the level after the increment: finishing stored level 1 makes it 2,
		// which pays 1500.
		Constants.rewardLevelComplete = 500 * (UserPrefs.stuntLevel + 1);
		hud.gameObject.SetActive(false);
	}

	private void InstantiateAndAssignPositions ()
	{
		character.transform.position = currentLevel.charSpawnPos.position;
		character.transform.rotation = currentLevel.charSpawnPos.rotation;
		// currentVehicle counts from 1, so vehicle 1 uses carPrefabs[0].
		vehicle = GetCar (UserPrefs.currentVehicle - 1, currentLevel.carSpawnPos).GetComponent<CarController> ();
		character.carControl = vehicle;
		character.SitButtonPressed (false, false, false);
		Camera.main.GetComponent<EVP.VehicleCameraController> ().target = vehicle.transform;
		Constants.userCanControl = true;
		// isTaskAssigned turns on 1.5 seconds after setup.
		Invoke ("EnableTask", 1.5f);
	}

	private void EnableTask ()
	{
		Constants.isTaskAssigned = true;
	}

	public GameObject GetCar (int carIndex, Transform onTransform)
	{
		GameObject go = Instantiate (carPrefabs [carIndex]);
		go.transform.position = onTransform.position;
		go.transform.rotation = onTransform.rotation;		
		return go;
	}

	public void RepositionPlayerCar(){

		vehicle.transform.position = currentLevel.carSpawnPos.position;
		vehicle.transform.rotation = currentLevel.carSpawnPos.rotation;

	}


	void OnEnable ()
	{
		// A second enabled manager logs an error and leaves instance pointing at the first one.
		if (instance == null || instance == this) {
			instance = this;
		} else {
			Debug.LogError ("Unexpected: reference to ManagerOperations already exists.");
		}
	}

	void OnDisable ()
	{
		// Only the manager held in instance clears it.
		if (instance == this) {
			instance = null;
		} else {
			Debug.LogError ("Unexpected: reference to ManagerOperations is not 'this'.");
		}
	}
}
