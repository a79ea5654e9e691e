/*
 * Keeps the house's conversation triggers and talking actors in step with the current task.
 * Exactly one of five task trigger objects is shown, chosen by UserPrefs.RoundRobin in Start and
 * again in resetTrigger (0 office, 1 dance club, 2 kids to school, 3 grocery, 4 restaurant). Any
 * other value leaves them as they are. The Set methods apply one bool to every element of an
 * array, and HouseHudScript calls them to open and close conversations.
 */
using UnityEngine;

public class HouseTriggerHandler : MonoBehaviour {
	public GameObject WifeToOffice;
	public GameObject WifeToDanceClub;
	public GameObject FamilyToRestuarant;
	public GameObject GroceryStore;
	public GameObject KidsToSchool;
	public GameObject[] Wife;
	public Animator[] WifeAnimator;
	public GameObject[] TalkingPlayer;
	public Animator[] TalkingPlayerAnimator;
	public Camera[] Cameras;
	public GameObject[] WifeTriggers;
	public GameObject[] Kids; 
	// Use this for initialization
	void Start () {
		// The animator arrays are rebuilt from Wife and TalkingPlayer, so every object in those
		// arrays needs an Animator. SetWifeAnimator and SetPlayerAnimator depend on this having
		// run first.
		WifeAnimator = new Animator[Wife.Length];
		TalkingPlayerAnimator = new Animator[TalkingPlayer.Length];

		for (int i = 0; i < Wife.Length; i++) {
			WifeAnimator [i] = Wife [i].GetComponent<Animator> ();
		}
		for (int i = 0; i < TalkingPlayer.Length; i++) {
			TalkingPlayerAnimator [i] = TalkingPlayer [i].GetComponent<Animator> ();
		}
		if (UserPrefs.RoundRobin == 1) {
			WifeToDanceClub.SetActive (true);
			WifeToOffice.SetActive (false);
			FamilyToRestuarant.SetActive (false);
			GroceryStore.SetActive (false);
			KidsToSchool.SetActive (false);

		} else if (UserPrefs.RoundRobin == 0) {
			WifeToOffice.SetActive (true);
			WifeToDanceClub.SetActive (false);
			FamilyToRestuarant.SetActive (false);
			GroceryStore.SetActive (false);
			KidsToSchool.SetActive (false);

		} else if (UserPrefs.RoundRobin == 4) {
			FamilyToRestuarant.SetActive (true);
			WifeToOffice.SetActive (false);
			WifeToDanceClub.SetActive (false);
			GroceryStore.SetActive (false);
			KidsToSchool.SetActive (false);

		} else if (UserPrefs.RoundRobin == 3) {
			GroceryStore.SetActive (true);
			FamilyToRestuarant.SetActive (false);
			WifeToOffice.SetActive (false);
			WifeToDanceClub.SetActive (false);
			KidsToSchool.SetActive (false);

		} else if (UserPrefs.RoundRobin == 2) {
			WifeToDanceClub.SetActive (false);
			WifeToOffice.SetActive (false);
			FamilyToRestuarant.SetActive (false);
			GroceryStore.SetActive (false);
			KidsToSchool.SetActive (true);

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// HouseHudScript calls this after RoundRobin has advanced, so it shows the next task's trigger
	/// object. It also re-enables the first child of each conversation trigger, if it has one.
	/// </summary>
	public void resetTrigger()
	{

		if (UserPrefs.RoundRobin == 1) {
			WifeToDanceClub.SetActive (true);
			WifeToOffice.SetActive (false);
			FamilyToRestuarant.SetActive (false);
			GroceryStore.SetActive (false);
			KidsToSchool.SetActive (false);

		} else if (UserPrefs.RoundRobin == 0) {
			WifeToOffice.SetActive (true);
			WifeToDanceClub.SetActive (false);
			FamilyToRestuarant.SetActive (false);
			GroceryStore.SetActive (false);
			KidsToSchool.SetActive (false);

		} else if (UserPrefs.RoundRobin == 4) {
			FamilyToRestuarant.SetActive (true);
			WifeToOffice.SetActive (false);
			WifeToDanceClub.SetActive (false);
			GroceryStore.SetActive (false);
			KidsToSchool.SetActive (false);

		} else if (UserPrefs.RoundRobin == 3) {
			GroceryStore.SetActive (true);
			FamilyToRestuarant.SetActive (false);
			WifeToOffice.SetActive (false);
			WifeToDanceClub.SetActive (false);
			KidsToSchool.SetActive (false);

		} else if (UserPrefs.RoundRobin == 2) {
			WifeToDanceClub.SetActive (false);
			WifeToOffice.SetActive (false);
			FamilyToRestuarant.SetActive (false);
			GroceryStore.SetActive (false);
			KidsToSchool.SetActive (true);

		}

		for (int i = 0; i < WifeTriggers.Length; i++) {
			if (WifeTriggers [i].transform.childCount > 0) {
				WifeTriggers [i].transform.GetChild(0).gameObject.SetActive (true);
			}
		}


	}

	public void SetCameras(bool value)
	{
		for (int i = 0; i < Cameras.Length; i++) {
			Cameras [i].gameObject.SetActive (value); 
		}
	}

	/// <summary>
	/// Sets the StartTalking animator bool on every talking actor. HouseHudScript sets this and
	/// SetWifeAnimator to opposite values to mark who is speaking, and sets both false when the
	/// conversation ends.
	/// </summary>
	public void SetPlayerAnimator(bool value)
	{
		for (int i = 0; i < TalkingPlayerAnimator.Length; i++) {
			TalkingPlayerAnimator[i].SetBool ("StartTalking", value);
		}
	}

	public void SetWifeAnimator(bool value)
	{
		for (int i = 0; i < WifeAnimator.Length; i++) {
			WifeAnimator[i].SetBool("StartTalking", value);
		}
	}

	public void SetTalkingPlayer(bool value)
	{
		for (int i = 0; i < TalkingPlayer.Length; i++) {
			TalkingPlayer [i].SetActive(value);
		}
	}

	/// <summary>
	/// Turns all conversation triggers on or off together. They are off while a conversation runs
	/// and after a task is accepted.
	/// </summary>
	public void SetTriggers(bool value)
	{
		for (int i = 0; i < WifeTriggers.Length; i++) {
			WifeTriggers[i].SetActive(value);
		}
	}

	public void SetWife(bool value)
	{
		for (int i = 0; i < Wife.Length; i++) {
			Wife[i].SetActive (value);
		}
	}
	public void SetKids(bool value)
	{
		for (int i = 0; i < Kids.Length; i++) {
			Kids[i].SetActive (value);
		}
	}
}
