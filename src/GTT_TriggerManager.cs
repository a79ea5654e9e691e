/*
 * Decides which destination triggers and companion characters are active in the main scene, and
 * points the map signal at the chosen destination. Shortly after start it switches every trigger
 * off. Once the arrival has been shown, it then either enables only the triggers for the assigned
 * task, placing family members near home or the client near the player, or, with no task, enables
 * the general destination groups. A static instance is kept while the component is enabled so
 * other code can call ChangeTriggerToOffice, DisableAllCharacters or enablepedistarian.
 */
using UnityEngine;

public class GTT_TriggerManager : MonoBehaviour {
	public GameObject[] triggersHome;
	public GameObject[] triggersOffice;
	public GameObject[] triggersGroceryStore;
	public GameObject[] triggersDanceBar;
	public GameObject[] triggersEatBar;
	public GameObject[] triggersDrinkBar;
	public GameObject[] triggersBank;
	public GameObject[] triggersCarStunt;


	public GameObject triggerSchool;
	public GameObject triggerWifeWork;
	public GameObject triggerClientApartment;

	public GameObject wife;
	public GameObject daughter;
	public GameObject son;
	public GameObject client;
	public GameObject pedestrianFemale1;
	public GameObject pedestrianFemale2;
	public GameObject activityDepositCash;


	public static GTT_TriggerManager instance;

	// Use this for initialization
	void Start () {
		// Runs ResetTriggers after a 0.01 second Invoke delay rather than inside Start, and
		// ResetTriggers relies on MapSignalManager.instance and ManagerOperations.instance
		// existing by then.
		Invoke ("ResetTriggers", 0.01f);
	}

	public void DisableAllCharacters()
	{
		wife.SetActive (false);
		daughter.SetActive (false);
		son.SetActive (false);
		client.SetActive (false);
		pedestrianFemale1.SetActive (false);
		pedestrianFemale2.SetActive (false);
	}

	public void ResetTriggers () {

		// Starting from everything off means each branch below only switches on what it needs;
		// nothing is re-enabled at all until UserPrefs.arrivalShown is true.
		DeactivateAllTriggers ();
		if (UserPrefs.arrivalShown) {
			if(Constants.isTaskAssigned){


				switch (Constants.currentTask) {
				case TaskName.Home_FamilyToRestaurant:
					AssignState (triggersEatBar, true);
					// The map target is one of the eat-bar triggers at random; the int overload of
					// Random.Range excludes the upper bound, so with 3 triggers the index is 0, 1
					// or 2, and an empty array would throw here.
					Map.MapSignalManager.instance.target = triggersEatBar [Random.Range (0, triggersEatBar.Length)].transform;

					wife.SetActive (true);
					son.SetActive (true);
					daughter.SetActive (true);


					// Family members are placed around the first home trigger, up to 1 unit off on
					// x and z and 1 unit lower, e.g. an offset of (0.4, -1, -0.7).
					wife.transform.position = triggersHome [0].transform.position + new Vector3 (Random.Range (-1f, 1f), -1, Random.Range (-1f, 1f));
					son.transform.position = triggersHome [0].transform.position + new Vector3 (Random.Range (-1f, 1f), -1, Random.Range (-1f, 1f));
					daughter.transform.position = triggersHome [0].transform.position + new Vector3 (Random.Range (-1f, 1f), -1, Random.Range (-1f, 1f));
					
					break;
				case TaskName.Home_GroceryStore:
					AssignState (triggersGroceryStore, true);
					Map.MapSignalManager.instance.target = triggersGroceryStore [Random.Range (0, triggersGroceryStore.Length)].transform;
					break;
				case TaskName.Home_KidsToSchool:
					// The school trigger is optional; when it is unassigned no map target is set,
					// but the kids are still spawned.
					if (triggerSchool) {
						
						triggerSchool.SetActive (true);
						Map.MapSignalManager.instance.target = triggerSchool.transform;
					}
					son.SetActive (true);
					daughter.SetActive (true);

					son.transform.position = triggersHome [0].transform.position + new Vector3 (Random.Range (-1f, 1f), -1, Random.Range (-1f, 1f));
					daughter.transform.position = triggersHome [0].transform.position + new Vector3 (Random.Range (-1f, 1f), -1, Random.Range (-1f, 1f));
					break;
				case TaskName.Home_WifeToDanceClub:
					AssignState (triggersDanceBar, true);
					Map.MapSignalManager.instance.target = triggersDanceBar [Random.Range (0, triggersDanceBar.Length)].transform;


					wife.SetActive (true);

					wife.transform.position = triggersHome [0].transform.position + new Vector3 (Random.Range (-1f, 1f), -1, Random.Range (-1f, 1f));
					break;
				case TaskName.Home_WifeToWork:
					// Unlike the school case, the wife is only spawned when the work trigger
					// exists.
					if (triggerWifeWork) {
						triggerWifeWork.SetActive (true);
						Map.MapSignalManager.instance.target = triggerWifeWork.transform;

						wife.SetActive (true);
						wife.transform.position = triggersHome [0].transform.position + new Vector3 (Random.Range (-1f, 1f), -1, Random.Range (-1f, 1f));
					}

					break;
				case TaskName.Office_CashWithdrawal:
					AssignState (triggersBank, true);
					Map.MapSignalManager.instance.target = triggersBank [Random.Range (0, triggersBank.Length)].transform;

					// The cash deposit activity object is enabled alongside the bank triggers.
					activityDepositCash.gameObject.SetActive (true);
					break;
				case TaskName.Office_ClientToLunch:
					AssignState (triggersDrinkBar, true);

					int i = Random.Range (0, triggersDrinkBar.Length);
					Map.MapSignalManager.instance.target = triggersDrinkBar [i].transform;

					client.SetActive (true);


					// The client appears next to the player rather than at home, with the same
					// random offset used for the family members.
					client.transform.position = WelviRa.ManagerOperations.instance.player.transform.position + new Vector3 (Random.Range (-1f, 1f), -1, Random.Range (-1f, 1f));

					break;
				case TaskName.Office_ClientPickUp:
					if (triggerClientApartment) {
						triggerClientApartment.SetActive (true);
						Map.MapSignalManager.instance.target = triggerClientApartment.transform;
					}
					break;
				// Same drink-bar targeting as the client lunch task, but no character is spawned.
				case TaskName.PedestrianToLunch:
					AssignState (triggersDrinkBar, true);

					int j = Random.Range (0, triggersDrinkBar.Length);
					Map.MapSignalManager.instance.target = triggersDrinkBar [j].transform;
					break;
				}
				


			}else{

				// With no task assigned, every group except the eat bar and bank is switched on,
				// and no map target is set in this branch.
				AssignState (triggersHome, true);
				AssignState (triggersOffice, true);
				AssignState (triggersGroceryStore, true);
				AssignState (triggersDanceBar, true);
				AssignState (triggersDrinkBar, true);
				AssignState (triggersCarStunt, true);
			}
		}
	}

	public void ChangeTriggerToOffice()
	{
		// Leaves only the office triggers on and targets one of them at random.
		DeactivateAllTriggers ();
		AssignState (triggersOffice, true);
		Map.MapSignalManager.instance.target = triggersOffice [Random.Range (0, triggersOffice.Length)].transform;
	}

	void DeactivateAllTriggers()
	{
		// The single triggers are null-checked because they may be unassigned; AssignState checks
		// each array element the same way.
		if (triggerSchool) {
			triggerSchool.SetActive (false);
		}
		if (triggerWifeWork) {
			triggerWifeWork.SetActive (false);
		}
		if (triggerClientApartment) {
			triggerClientApartment.SetActive (false);
		}


		AssignState (triggersHome, false);
		AssignState (triggersOffice, false);
		AssignState (triggersGroceryStore, false);
		AssignState (triggersDanceBar, false);
		AssignState (triggersEatBar, false);
		AssignState (triggersDrinkBar, false);
		AssignState (triggersBank, false);
		AssignState (triggersCarStunt, false);

	}

	void AssignState(GameObject[] onObjects, bool newValue){
		// Sets every non-null element active or inactive and skips null entries, though a null
		// array itself would throw.
		for (int i = 0; i < onObjects.Length; i++) {
			if (onObjects [i]) {
				onObjects [i].SetActive (newValue);
			}
		}
	}

	/// <summary>
	/// The static instance follows the enabled component, and disabling clears it, so callers see
	/// null while it is off.
	/// </summary>
	void OnEnable(){
		instance = this;
	}

	void OnDisable(){
		instance = null;
	}

	/// <summary>
	/// Swaps a talk-trigger pedestrian for the matching female character. The character takes the
	/// pedestrian's position and rotation, the chosen number (1 or 2) is saved to UserPrefs, and
	/// the original object is hidden.
	/// </summary>
	public void enablepedistarian(GameObject Pedistarian)
	{
		if(Pedistarian.GetComponent<PedestrianTalkTrigger>().isFemale1)
		{
			pedestrianFemale1.SetActive(true);
			pedestrianFemale1.transform.position=Pedistarian.transform.position;
			pedestrianFemale1.transform.rotation=Pedistarian.transform.rotation;
			UserPrefs.PedistrianNumber=1;
			UserPrefs.Save();
		}
		else
		{
			pedestrianFemale2.SetActive(true);
			pedestrianFemale2.transform.position=Pedistarian.transform.position;
			pedestrianFemale2.transform.rotation=Pedistarian.transform.rotation;
			UserPrefs.PedistrianNumber=2;
			UserPrefs.Save();
		}

		Pedistarian.SetActive(false);
	}
}
