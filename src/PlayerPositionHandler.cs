/*
 * Positions the player when the main scene starts. Once the arrival has been shown, an assigned
 * task puts the player at home or at a random office spot and spawns a car through BikeManager;
 * with no task, the spawn spot follows the scene recorded as previous. Before the arrival is
 * shown, the main camera and the player component are disabled instead. If IsGameStart is set and
 * no task is assigned, a random entry of SpawnPositions overrides the position chosen earlier.
 */
using UnityEngine;
using WelviRa;

public class PlayerPositionHandler : MonoBehaviour {
	public bool IsGameStart;
	public Transform bankPos;
	public Transform homePos;
	public Transform groceryStorePos;
	public Transform home_car_Position;


	public Transform[] officePos;
	public Transform[] barDancePos;
	public Transform[] barDrinkPos;
	public Transform[] barEatPos;
	public Transform[] SpawnPositions;

	private BikeManager carManager;

	void Start () {
		carManager = GetComponent<BikeManager> ();
		if (UserPrefs.arrivalShown) {

			if(Constants.isTaskAssigned){
				Debug.Log("IsTaskAssigned: "+Constants.isTaskAssigned);

				switch (Constants.currentTask) {
				case TaskName.Home_KidsToSchool:
				case TaskName.Home_WifeToWork:
				case TaskName.Home_GroceryStore:
				case TaskName.Home_FamilyToRestaurant:
				case TaskName.Home_WifeToDanceClub:

					ManagerOperations.instance.player.transform.position = homePos.position;
					ManagerOperations.instance.player.transform.rotation = homePos.rotation;
					carManager.GetRandomCar (home_car_Position);
					Debug.Log ("Spawned here");

					break;
				case TaskName.Office_ClientToLunch:
				case TaskName.Office_ClientPickUp:
				case TaskName.Office_CashWithdrawal:
					int i = Random.Range (0, officePos.Length);
					ManagerOperations.instance.player.transform.position = officePos [i].position;
					ManagerOperations.instance.player.transform.rotation = officePos [i].rotation;
					// The car spawns at the first child of the chosen office spot, so each office
					// transform needs at least one child.
					carManager.GetRandomCar (officePos [i].GetChild (0));
					break;
				}


			}else{

				if (GTTSceneManager.instance.currentScene == SceneName.main) {
					// Applies only when the previous scene comes before House: from level 5 a random
					// indoor scene (House to GroceryStore) is chosen; at levels 3 and 4 it is left unchanged.
					if (GTTSceneManager.instance.previousScene < SceneName.House) {


						if (UserPrefs.currentLevel >= 5) {
							// The int overload of Random.Range excludes its upper bound, so drive
							// itself is never chosen.
							GTTSceneManager.instance.previousScene = (SceneName)Random.Range ((int)SceneName.House, (int)SceneName.drive);
						} else if (UserPrefs.currentLevel <= 2) {
							// At level 2 or below the player always starts from the house.
							GTTSceneManager.instance.previousScene = SceneName.House;
						}

					}
					// Home is the default for any scene value not listed below, such as drive or
					// main.
					Transform playerPos = homePos;
					switch (GTTSceneManager.instance.previousScene) {
					case SceneName.Bank:
						playerPos = bankPos;
						break;
					case SceneName.BarDance:
						playerPos = barDancePos [Random.Range (0, barDancePos.Length)];
						break;
					case SceneName.BarDrink:
						playerPos = barDrinkPos [Random.Range (0, barDrinkPos.Length)];
						break;
					case SceneName.BarEat:
						playerPos = barEatPos [Random.Range (0, barEatPos.Length)];
						break;
					case SceneName.GroceryStore:
						playerPos = groceryStorePos;
						break;
					case SceneName.House:
						playerPos = homePos;
						break;
					case SceneName.Office:
						playerPos = officePos [Random.Range (0, officePos.Length)];
						break;
					case SceneName.none:
						playerPos = homePos;
						Debug.Log ("Homne Pos");
						break;
					}

					ManagerOperations.instance.player.transform.position = playerPos.position;
					ManagerOperations.instance.player.transform.rotation = playerPos.rotation;

				} else {
					Debug.LogError ("U are in main scene with scene not main!!!");
				}

			}
		} else {
			Camera.main.gameObject.SetActive (false);
			ManagerOperations.instance.player.enabled	=	false;
		}

		// The single & evaluates both operands, which for two bools gives the same result as &&.
		if (IsGameStart  & !Constants.isTaskAssigned) {
			Transform playerPos = SpawnPositions [Random.Range (0, SpawnPositions.Length)];

			ManagerOperations.instance.player.transform.position = playerPos.position;
			ManagerOperations.instance.player.transform.rotation = playerPos.rotation;
		}

	}
}
