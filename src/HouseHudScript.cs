/*
 * Runs the conversation inside the house. A trigger calls StartWifeConversation, and the dialogue
 * and reject buttons step through a short exchange. When it closes, an accepted task is assigned,
 * the house characters are swapped and the player is moved back into the world.
 * UserPrefs.RoundRobin picks each visit's request (0 wife to work, 1 dance club, 2 kids to school
 * spoken by the daughter, 3 grocery store, 4 family to restaurant) and advances by one after every
 * conversation. Shared scene objects are toggled through HouseTriggerHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class HouseHudScript : MonoBehaviour {

	public GameObject Player;
	public GameObject PlayerSpawnPosition;
	public GameObject PlayerSpawnPosition2;
	public bool IsTriggered;
	public Image PlayerDialogueOn;
	public Image PlayerDialogueOff;
	public Text DialogueText;
	public Image DialogueOverlay;
	public Dialogues dialogues;
	public GameObject PlayerController;
	public GameObject ExitTrigger;
	public GameObject WifeGuide;

	/// <summary>
	/// Step counter for the conversation: 1 after the opening request and 2 after the player's
	/// reply. At 2, the next call to OnClickDialogueNextButton closes the scene and resets the
	/// counter to 0.
	/// </summary>
	int CurrentDialogue;

	System.Random random;
	int randomWifeDialogue;
	public GameObject Wife1Pointer;
	public GameObject Wife2Pointer;
	public GameObject DaughterPointer;
	public Button RejectButton;
	/// <summary>
	/// Set by the accept path and cleared by the reject path. It is read when the conversation
	/// closes, to decide whether a task is assigned, and by RePositionPlayer, to pick the spawn
	/// point.
	/// </summary>
	private bool JobAccepted;

	public Text CoinsText;

	public HouseTriggerHandler housetriggerhandler;

	[Header("Interaction With Wife")]
	public GameObject Wife;
	public GameObject  TalkingPlayer;
	public Image WifeDialogueOn;
	public Image WifeDialogueOff;
	Animator TalkingPlayerAnimator;
	Animator WifeAnimator;
	public Camera WifeTalkCamera;
	public Button DialogueNextButton;
	public GameObject OutsideGuide;

	public GameObject FollowingWife;

	[Header("Interaction With Daughter")]
	public GameObject Daughter1;
	public GameObject Boy1;
	public GameObject Daughter2;
	public GameObject Boy2;
	public Image DaughterDialogueOn;
	public Image DaughterDialogueOff;
	Animator DaughterAnimator;
	public Camera DaughterTalkCamera;
	public Button DaughterDialogueNextButton;
	public GameObject FollowingDaughter;
	public GameObject FollowingBoy;
	public Button RejectButton2;


	[Header("Other house Jobs")]
	public GameObject TalkingPlayer2;
	public GameObject Wife2;
	public GameObject TalkingWife;
	Animator TalkingPlayer2Animator;
	Animator TalkingWifeAnimator;
	public Camera WifeTalkCamera2;
	public Button Dialogue2NextButton;

	// Use this for initialization
	void Start () {

		// Until the first arrival has been shown, the exit stays closed and the guide to the wife
		// is shown. The exit reopens only after the first accepted wife-to-work task.
		if (!UserPrefs.arrivalShown) {
			ExitTrigger.SetActive(false);
			WifeGuide.SetActive (true);
		}
		

		housetriggerhandler.SetWife (true);

		CoinsText.text = "$ " + UserPrefs.totalCoins;
		random = new System.Random ();	
		CurrentDialogue = 0;

		housetriggerhandler.SetTriggers (true);

		DaughterAnimator = Daughter1.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Hands control back after a conversation. With no accepted job, the player returns to the
	/// first spawn point with the conversation triggers on. With a job, the triggers stay off, the
	/// outside guide appears and the second spawn point is used. RoundRobin has already advanced by
	/// now, so resetTrigger shows the next task's trigger.
	/// </summary>
	void RePositionPlayer()
	{
		if (!JobAccepted) {
			housetriggerhandler.SetTriggers (true);
			Player.transform.position = PlayerSpawnPosition.transform.position;
			Player.transform.rotation = PlayerSpawnPosition.transform.rotation;

		} else {
			housetriggerhandler.SetTriggers (false);
			OutsideGuide.SetActive (true);
			Player.transform.position = PlayerSpawnPosition2.transform.position;
			Player.transform.rotation = PlayerSpawnPosition2.transform.rotation;
		}

		FadeInFadeOut.instance.FadeIn();
		IsTriggered = false;
		housetriggerhandler.resetTrigger ();

		PlayerController.SetActive (true);
	}



	/// <summary>
	/// Swaps the walking Player for the talking actor and the conversation cameras, freezes the
	/// controller and shows the request for the current RoundRobin. It leaves CurrentDialogue one
	/// higher (1 from a fresh 0), so the next button press takes the accept path.
	/// </summary>
	public void StartWifeConversation()
	{
		WifeGuide.SetActive (false);

		housetriggerhandler.SetTriggers (false);

		Player.SetActive (false);

		housetriggerhandler.SetTalkingPlayer (true);
		housetriggerhandler.SetCameras (true);

		FadeInFadeOut.instance.FadeIn ();
		PlayerController.SetActive (false);
		DialogueOverlay.gameObject.SetActive (true);
		DialogueText.gameObject.SetActive (true);
		PlayerDialogueOff.gameObject.SetActive (true);

		// Round 2 is kids to school, so the daughter's portrait speaks instead of the wife's.
		if (UserPrefs.RoundRobin == 2) {
			DaughterDialogueOn.gameObject.SetActive (true);
		} else {
			WifeDialogueOn.gameObject.SetActive (true);
		}
	
		DialogueNextButton.gameObject.SetActive (true);
		DialogueNextButton.GetComponentInChildren<Text> ().text = "Accept";

		// Reject is offered only after the first arrival has been shown, so the first visit can
		// only be accepted.
		RejectButton.gameObject.SetActive (UserPrefs.arrivalShown);

		housetriggerhandler.SetWifeAnimator(true);
		housetriggerhandler.SetPlayerAnimator (false);

		DialogueText.text = ConstantTexts.Home_TaskAssign [UserPrefs.RoundRobin];

		CurrentDialogue++;
	}

	/// <summary>
	/// Branches on CurrentDialogue. At 1 the player accepts: portraits swap, both buttons hide, and
	/// LastDialogueWait calls back after 2 seconds with the counter at 2. At 0 the wife speaks a
	/// line and Accept and Reject are shown again. At 2 or more the UI closes, any accepted task is
	/// assigned, RoundRobin advances and the player is moved out.
	/// </summary>
	public void OnClickDialogueNextButton()
	{
		SoundManager.Instance.PlayTickSound ();
		if (CurrentDialogue < 2) {
			if (CurrentDialogue % 2 == 1) {

				housetriggerhandler.SetPlayerAnimator (true);
				housetriggerhandler.SetWifeAnimator(false);

				PlayerDialogueOff.gameObject.SetActive (false);


				if (UserPrefs.RoundRobin == 2) {
					DaughterDialogueOn.gameObject.SetActive (false);
					DaughterDialogueOff.gameObject.SetActive (true);
				} else {
					WifeDialogueOn.gameObject.SetActive (false);
					WifeDialogueOff.gameObject.SetActive (true);
				}
					
				PlayerDialogueOn.gameObject.SetActive (true);
				RejectButton.gameObject.SetActive (false);

				DialogueNextButton.GetComponentInChildren<Text> ().text = "Next";
				DialogueNextButton.gameObject.SetActive (false);


				JobAccepted = true;

				DialogueText.text = ConstantTexts.Home_PlayerAcceptReply [UserPrefs.RoundRobin];

				CurrentDialogue++;
				StartCoroutine (LastDialogueWait());
			}
			 else {  
				housetriggerhandler.SetWifeAnimator (true);
				housetriggerhandler.SetPlayerAnimator (false);

				PlayerDialogueOff.gameObject.SetActive (true);

				if (UserPrefs.RoundRobin == 2) {
					DaughterDialogueOn.gameObject.SetActive (true);
					DaughterDialogueOff.gameObject.SetActive (false);
				} else {
					WifeDialogueOn.gameObject.SetActive (true);
					WifeDialogueOff.gameObject.SetActive (false);
				}

				PlayerDialogueOn.gameObject.SetActive (false);

				DialogueNextButton.GetComponentInChildren<Text> ().text = "Accept";
				RejectButton.gameObject.SetActive (true);

				// CurrentDialogue can only be 0 in this branch, so the first WifeDialogues entry
				// is shown.
				DialogueText.text = dialogues.WifeDialogues [CurrentDialogue];

				CurrentDialogue++;
			}
		} else {
			housetriggerhandler.SetWifeAnimator (false);
			housetriggerhandler.SetPlayerAnimator (false);

			PlayerDialogueOn.gameObject.SetActive (false);
			WifeDialogueOff.gameObject.SetActive (false);
			DaughterDialogueOff.gameObject.SetActive (false);

			DialogueOverlay.gameObject.SetActive (false);
			DialogueNextButton.gameObject.SetActive (false);
			DialogueText.gameObject.SetActive (false);

			// Reset so the next StartWifeConversation begins again at step 1.
			CurrentDialogue = 0;  

			if (JobAccepted) {
				
				// Each task records its name, shows its hint and sets a deadline from the current
				// game time: 600 seconds for grocery, dance club and restaurant, and 300 for work
				// and school. For example, accepting round 0 at Time.time 50 gives an end time of
				// 350.
				if (UserPrefs.RoundRobin == 3) {
					Constants.currentTask = TaskName.Home_GroceryStore;
					GTTInfoManager.instance.ActivateInfo (InfoState.Top, ConstantTexts.Home_Hints_OnTaskAssign [UserPrefs.RoundRobin]);
					Constants.endTimeForActiveTask = Time.time + 600;
					Constants.isTaskAssigned = true;

				} else if (UserPrefs.RoundRobin == 1) {
					Constants.currentTask = TaskName.Home_WifeToDanceClub;
					GTTInfoManager.instance.ActivateInfo (InfoState.Top, ConstantTexts.Home_Hints_OnTaskAssign [UserPrefs.RoundRobin]);
					Constants.endTimeForActiveTask = Time.time + 600;
					Constants.isTaskAssigned = true;

				} else if (UserPrefs.RoundRobin == 0) {
					// The first accepted wife-to-work task also opens the exit and saves that the
					// arrival has been shown.
					if (!UserPrefs.arrivalShown) {
						ExitTrigger.SetActive (true);
						UserPrefs.arrivalShown = true;
						UserPrefs.Save();
					}
					Constants.currentTask = TaskName.Home_WifeToWork;
					GTTInfoManager.instance.ActivateInfo (InfoState.Top, ConstantTexts.Home_Hints_OnTaskAssign[UserPrefs.RoundRobin]);
					Constants.endTimeForActiveTask = Time.time + 300;
					Constants.isTaskAssigned = true;

				} else if (UserPrefs.RoundRobin == 4) {
					Constants.currentTask = TaskName.Home_FamilyToRestaurant;
					GTTInfoManager.instance.ActivateInfo (InfoState.Top, ConstantTexts.Home_Hints_OnTaskAssign [UserPrefs.RoundRobin]);
					Constants.endTimeForActiveTask = Time.time + 600;
					Constants.isTaskAssigned = true;

				} else if (UserPrefs.RoundRobin == 2) {
					Constants.currentTask = TaskName.Home_KidsToSchool;
					GTTInfoManager.instance.ActivateInfo (InfoState.Top, ConstantTexts.Home_Hints_OnTaskAssign [UserPrefs.RoundRobin]);
					Constants.endTimeForActiveTask = Time.time + 300;
					Constants.isTaskAssigned = true;
				}

				GTTSceneManager.instance.ActivityStart();

				// On level 1, the accepted task name is logged as an analytics design event.
				if (UserPrefs.currentLevel == 1) 
				{

					if (UserPrefs.RoundRobin == 1) { 				
						GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:Accept_" + TaskName.Home_WifeToDanceClub); 
					}
					else if (UserPrefs.RoundRobin == 0) { 				
						GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:Accept_" + TaskName.Home_WifeToWork); 
					}
					else if (UserPrefs.RoundRobin == 4) { 				
						GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:Accept_" + TaskName.Home_FamilyToRestaurant); 
					}
					else if (UserPrefs.RoundRobin == 3) { 				
						GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:Accept_" + TaskName.Home_GroceryStore); 
					}
					else if (UserPrefs.RoundRobin == 2) { 				
						GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:Accept_" + TaskName.Home_KidsToSchool); 
					}
				}
			}


			// Advances whether the task was accepted or rejected, and wraps after 4 (4 becomes 0),
			// so the five requests cycle in order.
			UserPrefs.RoundRobin = (UserPrefs.RoundRobin + 1) % 5;
			UserPrefs.Save ();
			StartCoroutine (SetPlayerPosition());
		}
	}
	/// <summary>
	/// Holds the player's reply on screen for 2 seconds, then re-enters the button handler.
	/// CurrentDialogue is 2 by then, so that call closes the conversation.
	/// </summary>
	IEnumerator LastDialogueWait()
	{
		yield return new WaitForSeconds (2f);
		OnClickDialogueNextButton ();
	}
		
	/// <summary>
	/// Fades out and waits 2 seconds so the character swap and the teleport happen behind the fade.
	/// RePositionPlayer then fades back in.
	/// </summary>
	IEnumerator SetPlayerPosition()
	{
		FadeInFadeOut.instance.FadeOut();
		yield return new WaitForSeconds(2.0f);
		SetCharacters (Constants.currentTask);
		housetriggerhandler.SetTalkingPlayer (false);
		housetriggerhandler.SetCameras (false);
		Player.SetActive (true);
		RePositionPlayer ();
	}

	/// <summary>
	/// Swaps house characters for followers that match the task. Restaurant hides the wife and
	/// kids, shows all three followers and hides the bags. School hides the kids and shows the bags
	/// and both child followers. Dance club and work hide the wife and show the following wife. Any
	/// other task changes nothing. SchoolBags needs at least two entries.
	/// </summary>
	public void SetCharacters(TaskName activity)
	{
		
		switch (activity) {
		case TaskName.Home_FamilyToRestaurant:
			housetriggerhandler.SetWife(false);
			housetriggerhandler.SetKids(false);

			Boy1.SetActive (false);
			Daughter1.SetActive (false);
			Boy2.SetActive (false);

			Daughter2.SetActive (false);
			FollowingWife.SetActive(true);
			FollowingDaughter.SetActive (true);
			FollowingBoy.SetActive (true);
			for (int i = 0; i < 2; i++) {
				SchoolBags [i].SetActive (false);
			}
			
			break;
		case TaskName.Home_KidsToSchool:
			Daughter1.SetActive (false);
			housetriggerhandler.SetKids(false);
			Boy1.SetActive (false);
			Boy2.SetActive (false);
			Daughter2.SetActive (false);
			for (int i = 0; i < 2; i++) {
				SchoolBags [i].SetActive (true);
			}
			FollowingDaughter.SetActive (true);
			FollowingBoy.SetActive (true);
		
			break;

		case TaskName.Home_WifeToDanceClub:
			housetriggerhandler.SetWife(false);
			FollowingWife.SetActive(true);
			break;

		case TaskName.Home_WifeToWork:
			housetriggerhandler.SetWife(false);
			FollowingWife.SetActive(true);
			break;

		}
	}
	public GameObject[] SchoolBags;
	/// <summary>
	/// Shows the player's refusal for the current RoundRobin, clears JobAccepted and moves
	/// CurrentDialogue from 1 to 2. It then closes through LastDialogueWait, as an accept does. No
	/// task is assigned, but RoundRobin still advances, so the next visit offers the next request.
	/// </summary>
	public void OnClickWifeRejectButton()
	{
		if (UserPrefs.currentLevel == 1) 
		{
			if (UserPrefs.RoundRobin == 1) { 				
				GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:DeclineButtonPress" + "_" + TaskName.Home_WifeToDanceClub); 
			}
			else if (UserPrefs.RoundRobin == 0) { 				
				GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:DeclineButtonPress" + "_" + TaskName.Home_WifeToWork); 
			}
			else if (UserPrefs.RoundRobin == 4) { 				
				GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:DeclineButtonPress" + "_" + TaskName.Home_FamilyToRestaurant); 
			}
			else if (UserPrefs.RoundRobin == 3) { 				
				GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:DeclineButtonPress" + "_" + TaskName.Home_GroceryStore); 
			}
			else if (UserPrefs.RoundRobin == 2) { 				
				GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:DeclineButtonPress" + "_" + TaskName.Home_KidsToSchool); 
			}
		}
		 
		SoundManager.Instance.PlayTickSound ();
		DialogueNextButton.GetComponentInChildren<Text> ().text = "Next";

		Dialogue2NextButton.GetComponentInChildren<Text> ().text = "Next";

		housetriggerhandler.SetPlayerAnimator (true);
		housetriggerhandler.SetWifeAnimator(false);

		PlayerDialogueOff.gameObject.SetActive (false);

		if (UserPrefs.RoundRobin == 2) {
			DaughterDialogueOn.gameObject.SetActive (false);
			DaughterDialogueOff.gameObject.SetActive (true);
		} else {
			WifeDialogueOn.gameObject.SetActive (false);
			WifeDialogueOff.gameObject.SetActive (true);
		}

		PlayerDialogueOn.gameObject.SetActive (true);
		RejectButton.gameObject.SetActive (false);

		DialogueText.text = ConstantTexts.Home_PlayerRejectReply [UserPrefs.RoundRobin];
		JobAccepted = false;
		CurrentDialogue++;
		DialogueNextButton.gameObject.SetActive (false);
		StartCoroutine (LastDialogueWait ());


	}




}
