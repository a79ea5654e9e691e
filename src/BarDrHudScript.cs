/*
 * Runs the bar scene's HUD flows: a waitress welcome dialogue that leads randomly to either a
 * bartending job or a meal, a food-and-drink order that charges coins, and timed fade sequences
 * chained through coroutines. CurrentDialogue is shared by all three conversations, so each one
 * must finish and reset it to 0 before another starts. Constants.isTaskAssigned,
 * Constants.currentTask and UserPrefs.PedistrianNumber decide who joins the player: the client for
 * Office_ClientToLunch, otherwise pedestrian 1 or 2. The job and the meal both end in
 * RePositionPlayer, which records completion values and deactivates this HUD's GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BarDrHudScript : MonoBehaviour 
{
	/// <summary>
	/// Raised by 100 when the bartending job dialogue finishes; it is kept apart from
	/// UserPrefs.totalCoins, which the food order charges.
	/// </summary>
	int AccountBalance = 3000;

	public GameObject rejectButton;
	public GameObject Player;
	public GameObject Client;
	public GameObject PlayerController;
	public GameObject PlayerSpawnPosition;
	public GameObject Waitress1;
	public GameObject WalkingWaitress;
	public GameObject WalkingWaitressJobGuide;
	public GameObject WaitressTrigger;
	public GameObject ExitTrigger;
	/// <summary>
	/// Index into whichever conversation array is showing; the welcome, ordering and job flows all
	/// read and advance it.
	/// </summary>
	int CurrentDialogue;
	System.Random random;
	/// <summary>
	/// Either 1 or 2, because System.Random.Next(1,3) excludes its upper bound; it picks the
	/// player's greeting and which guide path follows the welcome.
	/// </summary>
	int randomInt;

	public Dialogues dialogues;
	public Button WelcomeDialogueNextButton;

	Animator Waitress1Animator;

	public Text CoinsText;
	public GameObject[] ObjectsToDisable;

	[Header("Player Doing Job")]
	public GameObject Martini1;
	public GameObject Martini2;
	public GameObject DoJobTrigger;
	public GameObject DoJobGuide;
	public Camera PlayerJobCamera;
	public GameObject PlayerDoingJob;
	public GameObject Customer1;
	public GameObject Customer2;
	public Image CustomerDialogueOn;
	public Image CustomerDialogueOff;
	public Button JobDialogueNextButton;

	Animator playerDoingJobAnimator;
	Animator CustomerAnimator;

	[Header("Player Eating Activities")]
	public GameObject EatingGuide;
	public GameObject EatingPlayer;
	public GameObject Waitress;
	public GameObject PlayerFood;
	public GameObject EatingClient;
	public Camera PlayerEatingCamera;
	public Image FoodMenu;
	public GameObject FoodMenuW;
	public GameObject FoodMenuP;
	public Button OrderingDialogueNextButton;

	Animator playerEatingAnimator;
	Animator WaitressAnimator;
	Animator EatingClientAnimator;

	public GameObject EatingTrigger;
	public GameObject OutOfCashPopup;
	public GameObject[] FoodItems;
	public GameObject[] Beverages;
	int FoodItemNum;
	int BeveragesItemNum;

	public GameObject BeveragesMenuScreen;
	public GameObject ClientFood;

	[Header("With Pedistrian")]
	public GameObject Pedistrian1;
	public GameObject Pedistrian2;
	public GameObject EatingPedistrian1;
	public GameObject EatingPedistrian2;

	Animator Pedistrian1Animator;
	Animator Pedistrian2Animator;

	[Header("Dialogues Slices")]
	public Image PlayerDialogueOff;
	public Image PlayerDialogueOn;
	public Image WaitressDialogueOn;
	public Image WaitressDialogueOff;
	public Image DialogueOverlay;
	public Text DialogueText;

	public Image ClientDialogueOn;
	public Image ClientDialogueOff;

	/// <summary>
	/// Set by the waitress trigger so the welcome dialogue cannot restart while it runs; cleared
	/// when that dialogue closes, when the job ends and in RePositionPlayer.
	/// </summary>
	public bool IsTriggered=false;

	/// <summary>
	/// Shows the coin balance. When a task is active, it hides the exit and job trigger and shows
	/// the matching companion. It then caches the animators that the dialogue and eating steps
	/// drive.
	/// </summary>
	void Start () 
	{
		CoinsText.text = "$ " + UserPrefs.totalCoins;

		if(Constants.isTaskAssigned)
		{
			if(Constants.currentTask==TaskName.Office_ClientToLunch)
			{
				ExitTrigger.SetActive(false);
				Client.SetActive(true);
				DoJobTrigger.SetActive(false);
				DoJobGuide.SetActive(false);

			}

			else if(UserPrefs.PedistrianNumber==1)
			{
				ExitTrigger.SetActive(false);
				Client.SetActive(false);
				Pedistrian1.SetActive(true);
				Pedistrian2.SetActive(false);
				DoJobTrigger.SetActive(false);
				DoJobGuide.SetActive(false);
			}

			else if(UserPrefs.PedistrianNumber==2)
			{
				ExitTrigger.SetActive(false);
				Client.SetActive(false);
				Pedistrian1.SetActive(false);
				Pedistrian2.SetActive(true);
				DoJobTrigger.SetActive(false);
				DoJobGuide.SetActive(false);
			}
		}

		Waitress1Animator = Waitress1.GetComponent<Animator>();
		playerEatingAnimator = EatingPlayer.GetComponent<Animator>();
		WaitressAnimator=Waitress.GetComponent<Animator>();
		EatingClientAnimator=EatingClient.GetComponent<Animator>();
		playerDoingJobAnimator=PlayerDoingJob.GetComponent<Animator>();
		// Only Customer2 is animated in the job dialogue; Customer1 is just shown and hidden.
		CustomerAnimator=Customer2.GetComponent<Animator>();

		Pedistrian1Animator = EatingPedistrian1.GetComponent<Animator>();
		Pedistrian2Animator = EatingPedistrian2.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Ends an activity: hides the served martini, re-arms the waitress trigger and moves the
	/// player back to the spawn point. When a task is active, it enables the exit and writes the
	/// message and reward (1200) into Constants.
	/// </summary>
	void RePositionPlayer()
	{
		Martini1.SetActive(false);
		IsTriggered=false;
		WaitressTrigger.SetActive(true);
		Player.transform.position=PlayerSpawnPosition.transform.position;
		Player.transform.rotation=PlayerSpawnPosition.transform.rotation;


			if(Constants.isTaskAssigned)
			{
				if(Constants.currentTask==TaskName.Office_ClientToLunch)
				{
					ExitTrigger.SetActive(true);
					Constants.showLevelCompleteOnSceneChange=false;
					Constants.msgLevelComplete="Activity Completed.";
					Constants.rewardLevelComplete=1200;
				}

				else
				{
					ExitTrigger.SetActive(true);
					UserPrefs.isWithPedistrian=false;
					UserPrefs.PedistrianNumber=0;
					UserPrefs.Save();
					Constants.showLevelCompleteOnSceneChange=false;
					Constants.msgLevelComplete="Activity Completed.";
					Constants.rewardLevelComplete=1200;
				}
			}

			if(Constants.isTaskAssigned && Constants.currentTask==TaskName.DrinkBar_EatActivity)
			{
				Constants.showLevelCompleteOnSceneChange=false;
				Constants.msgLevelComplete="Activity Completed.";
				Constants.rewardLevelComplete=1200;
			}

		// Deactivating this object also stops any coroutines still running on it.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Replaces the walking player and companion with their seated eating versions and switches to
	/// the eating camera. The menu starts in the waitress's hand (FoodMenuW), not the player's.
	/// After a fade-in and 3 seconds, the ordering dialogue begins.
	/// </summary>
	public void StartEatingActivity()
	{
		WalkingWaitress.SetActive(false);

		if(Constants.isTaskAssigned)
		{
			if(Constants.currentTask==TaskName.Office_ClientToLunch)
			{
				EatingClient.SetActive(true);
				Client.SetActive(false);
			}

			else if(UserPrefs.PedistrianNumber==1)
			{
				EatingPedistrian1.SetActive(true);
				Pedistrian1.SetActive(false);
			}

			else if(UserPrefs.PedistrianNumber==2)
			{
				EatingPedistrian2.SetActive(true);
				Pedistrian2.SetActive(false);
			}
		}

		EatingGuide.SetActive(false);
		FoodMenuP.SetActive(false);
		FoodMenuW.SetActive(true);
		PlayerController.SetActive(false);
		Player.SetActive(false);
		EatingPlayer.SetActive(true);
		Waitress.SetActive(true);
		EatingTrigger.SetActive(false);
		PlayerEatingCamera.gameObject.SetActive(true);

		StartCoroutine(StartOrderingConvo());
	}

	IEnumerator StartOrderingConvo()
	{
		FadeInFadeOut.instance.FadeIn();
		yield return new WaitForSeconds(3);
		StartOrderingFoodDialogue();
	}

	/// <summary>
	/// A meal started with no active task becomes a DrinkBar_EatActivity task due 300 seconds from
	/// now. Then the waitress speaks line CurrentDialogue, normally 0, and the index advances.
	/// </summary>
	public void StartOrderingFoodDialogue()
	{
		if(!Constants.isTaskAssigned)
		{
			Constants.currentTask=TaskName.DrinkBar_EatActivity;
			Constants.endTimeForActiveTask=Time.time+300f;
			Constants.isTaskAssigned=true;

			GTTSceneManager.instance.ActivityStart();
		}

		WaitressAnimator.SetBool("StartTalking",true);
		PlayerDialogueOff.gameObject.SetActive(true);
		WaitressDialogueOn.gameObject.SetActive(true);
		DialogueOverlay.gameObject.SetActive(true);
		OrderingDialogueNextButton.gameObject.SetActive(true);
		rejectButton.SetActive(true);
		DialogueText.gameObject.SetActive(true);
		DialogueText.text=ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
		CurrentDialogue++;
	}

	public void OnClickingOrderingFoodNextButton()
	{
		SoundManager.Instance.PlayTickSound();

		if(CurrentDialogue<3)
		{
			if (CurrentDialogue%2==1)
			{
				PlayerDialogueOff.gameObject.SetActive(false);
				WaitressDialogueOn.gameObject.SetActive(false);
				WaitressAnimator.SetBool("StartTalking",false);

				playerEatingAnimator.SetBool("StartTalking",true);
				PlayerDialogueOn.gameObject.SetActive(true);
				WaitressDialogueOff.gameObject.SetActive(true);

				DialogueText.text=ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
				CurrentDialogue++;
			}

			else
			{
				WaitressAnimator.SetBool("StartTalking",true);
				playerEatingAnimator.SetBool("StartTalking",false);
				PlayerDialogueOff.gameObject.SetActive(true);
				WaitressDialogueOn.gameObject.SetActive(true);
				PlayerDialogueOn.gameObject.SetActive(false);
				WaitressDialogueOff.gameObject.SetActive(false);

				DialogueText.text=ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
				CurrentDialogue++;
				OrderingDialogueNextButton.gameObject.SetActive(false);
				rejectButton.gameObject.SetActive(false);
				StartCoroutine(DailogueWait());
			}
		}

		else
		{
			OrderingDialogueNextButton.gameObject.SetActive(false);
			rejectButton.gameObject.SetActive(false);
			WaitressAnimator.SetTrigger("GiveMenu");


			WaitressAnimator.SetBool("StartTalking",false);
			playerEatingAnimator.SetBool("StartTalking",false);
			StartCoroutine(ShowMenu());
			StartCoroutine(ShowMenuUI());
		}
	}

	IEnumerator DailogueWait()
	{
		yield return new WaitForSeconds(1f);
		OnClickingOrderingFoodNextButton();
	}

	IEnumerator ShowMenu()
	{
		yield return new WaitForSeconds(1f);
		SoundManager.Instance.Play1ShotPickAThing();
		FoodMenuP.SetActive(true);
		FoodMenuW.SetActive(false);
	}

	IEnumerator ShowMenuUI()
	{
		yield return new WaitForSeconds(3f);
		FoodMenu.gameObject.SetActive(true);
	}

	/// <summary>
	/// The button name picks the food: Order1, Order2 and Order3 give FoodItemNum 0, 1 and 2,
	/// priced 2, 3 and 1. The strict &gt; check needs at least price+1 coins, which covers the
	/// cheapest drink at 1. Nothing is charged yet, and an unknown name does nothing.
	/// </summary>
	public void OnClickOrderButton(Button button)
	{
		SoundManager.Instance.PlayTickSound();

		OrderingDialogueNextButton.gameObject.SetActive(false);
		rejectButton.gameObject.SetActive(false);

		switch(button.name)
		{
		case "Order1":
			if(UserPrefs.totalCoins>2)
			{
				FoodItemNum=0;
				FoodMenu.gameObject.SetActive(false);
				BeveragesMenuScreen.SetActive(true);
			}

			else
			{
				OutOfCashPopup.SetActive(true);
			}

		break;

		case "Order2":
			if(UserPrefs.totalCoins>3)
			{
				FoodItemNum=1;
				FoodMenu.gameObject.SetActive(false);
				BeveragesMenuScreen.SetActive(true);
			}

			else
			{
				OutOfCashPopup.SetActive(true);
			}
		break;

		case "Order3":
			if(UserPrefs.totalCoins>1)
			{
				FoodItemNum=2;
				FoodMenu.gameObject.SetActive(false);
				BeveragesMenuScreen.SetActive(true);
			}

			else
			{
				OutOfCashPopup.SetActive(true);
			}

		break;
		}
			
	}

	/// <summary>
	/// Charges food and drink together. The food price comes from FoodItemNum; drinks Order1 and
	/// Order2 cost 1, and Order3 costs 2. Example: food 1 (price 3) plus drink Order3 (2) gives num
	/// 5; with 5 or more coins, AddCoins(-5) runs.
	/// </summary>
	public void OnClickOrderBeveragesButton(Button button)
	{
		SoundManager.Instance.PlayTickSound();

		OrderingDialogueNextButton.gameObject.SetActive(false);
		rejectButton.gameObject.SetActive(false);

		int num=0;

		if(FoodItemNum==0)
			num=num+2;
		
		else if(FoodItemNum==1)
			num=num+3;

		else if(FoodItemNum==2)
			num=num+1;

		switch(button.name)
		{
		case "Order1":
			num=num+1;
			if(UserPrefs.totalCoins>=num)
			{
				BeveragesItemNum=0;
				GameManager.Instance.AddCoins(-1 * num);
				DialogueText.text=ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
				WaitressAnimator.SetBool("StartTalking",true);
				FoodMenu.gameObject.SetActive(false);
				BeveragesMenuScreen.SetActive(false);

				CurrentDialogue=0;
				StartCoroutine(ShowFoodWait());
			}

			else
			{
				OutOfCashPopup.SetActive(true);
			}
			break;

		case "Order2":
			num=num+1;
			if(UserPrefs.totalCoins>=num)
			{
				BeveragesItemNum=1;
				GameManager.Instance.AddCoins(-1 * num);
				DialogueText.text=ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
				WaitressAnimator.SetBool("StartTalking",true);
				FoodMenu.gameObject.SetActive(false);
				BeveragesMenuScreen.SetActive(false);

				CurrentDialogue=0;
				StartCoroutine(ShowFoodWait());
			}

			else
			{
				OutOfCashPopup.SetActive(true);
			}
			break;

		case "Order3":
			num=num+2;
			if(UserPrefs.totalCoins>=num)
			{
				BeveragesItemNum=2;
				GameManager.Instance.AddCoins(-1 * num);
				DialogueText.text=ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
				WaitressAnimator.SetBool("StartTalking",true);
				FoodMenu.gameObject.SetActive(false);
				BeveragesMenuScreen.SetActive(false);

				CurrentDialogue=0;
				StartCoroutine(ShowFoodWait());
			}

			else
			{
				OutOfCashPopup.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// This starts a fixed chain: wait 2 s, fade out, wait 2 s, ShowFood. That leads to
	/// ShowEatingPlayer 6 s later, StopEating 6 s after that, and finally EndEating.
	/// </summary>
	IEnumerator ShowFoodWait()
	{
		yield return new WaitForSeconds(2f);
		FadeInFadeOut.instance.FadeOut();
		yield return new WaitForSeconds(2f);
		ShowFood();
	}

	void ShowFood()
	{
		CoinsText.text = "$ " + UserPrefs.totalCoins;
		FadeInFadeOut.instance.FadeIn();
		DialogueText.text=ConstantTexts.DrinkBar_OrderingFoodConversation[4];
		PlayerFood.SetActive(true);
		FoodMenuP.SetActive(false);
		FoodItems[FoodItemNum].SetActive(true);
		Beverages[BeveragesItemNum].SetActive(true);

		if(Constants.isTaskAssigned && Constants.currentTask==TaskName.Office_ClientToLunch)
		{
			ClientFood.SetActive(true);
		}

		else if(Constants.isTaskAssigned && UserPrefs.PedistrianNumber>0)
		{
			ClientFood.SetActive(true);
		}
		StartCoroutine(ShowEatingPlayerWait());
	}

	IEnumerator ShowEatingPlayerWait()
	{
		yield return new WaitForSeconds(4f);
		FadeInFadeOut.instance.FadeOut();
		yield return new WaitForSeconds(2f);
		ShowEatingPlayer();		
	}

	/// <summary>
	/// Starts the eating animations for the player and any companion, then removes the waitress and
	/// all dialogue UI.
	/// </summary>
	void ShowEatingPlayer()
	{
		FadeInFadeOut.instance.FadeIn();

		if(Constants.isTaskAssigned)
		{
			if(Constants.currentTask==TaskName.Office_ClientToLunch)
			{
				EatingClientAnimator.SetBool("StartEating",true);
			}

			else if(UserPrefs.PedistrianNumber==1)
			{
				Pedistrian1Animator.SetBool("StartEating",true);
			}

			else if(UserPrefs.PedistrianNumber==2)
			{
				Pedistrian2Animator.SetBool("StartEating",true);
			}

		}
		playerEatingAnimator.SetBool("StartEating",true);
		Waitress.gameObject.SetActive(false);
		WaitressDialogueOn.gameObject.SetActive(false);
		PlayerDialogueOff.gameObject.SetActive(false);
		DialogueOverlay.gameObject.SetActive(false);
		DialogueText.gameObject.SetActive(false);

		StartCoroutine(StopEatingWait());
	}

	IEnumerator StopEatingWait()
	{
		yield return new WaitForSeconds(4f);
		FadeInFadeOut.instance.FadeOut();
		yield return new WaitForSeconds(2f);
		StopEating();
	}

	/// <summary>
	/// Stops the eating animations. In the client task, it also shows the client's reply after the
	/// meal.
	/// </summary>
	void StopEating()
	{
		FadeInFadeOut.instance.FadeIn();
		if(Constants.isTaskAssigned)
		{
			if(Constants.currentTask==TaskName.Office_ClientToLunch)
			{
				EatingClientAnimator.SetBool("StartEating",false);
				playerEatingAnimator.SetBool("StartEating",false);

				DialogueText.gameObject.SetActive(true);
				DialogueText.text=ConstantTexts.ClientReplyAfterEating;
				DialogueOverlay.gameObject.SetActive(true);
				ClientDialogueOn.gameObject.SetActive(true);
			}

			else if(UserPrefs.PedistrianNumber==1)
			{
				Pedistrian1Animator.SetBool("StartEating",false);
			}

			else if(UserPrefs.PedistrianNumber==2)
			{
				Pedistrian2Animator.SetBool("StartEating",false);
			}
		}

		StartCoroutine(EndEating());
	}

	/// <summary>
	/// Waits 2 seconds only in the client task, so the reply can be read. It then hides every
	/// companion and the eating setup, restores the walking player and controller, and ends through
	/// RePositionPlayer.
	/// </summary>
	IEnumerator EndEating()
	{
		if(Constants.isTaskAssigned)
		{
			if(Constants.currentTask==TaskName.Office_ClientToLunch)
			{
				yield return new WaitForSeconds(2f);
			}
			EatingClient.SetActive(false);
			EatingPedistrian1.SetActive(false);
			EatingPedistrian2.SetActive(false);
		}
		DialogueText.gameObject.SetActive(false);
	    DialogueOverlay.gameObject.SetActive(false);
		ClientDialogueOn.gameObject.SetActive(false);
		EatingPlayer.SetActive(false);
		PlayerEatingCamera.gameObject.SetActive(false);
		PlayerFood.SetActive(false);
		Player.SetActive(true);
		PlayerController.SetActive(true);
		RePositionPlayer();
	}

	/// <summary>
	/// Entered from the waitress trigger. It locks player movement, turns the waitress toward the
	/// player, rolls randomInt and shows welcome line CurrentDialogue.
	/// </summary>
	public void StartDialogue()
	{
		WaitressTrigger.SetActive(false);
		PlayerController.SetActive(false);
		Waitress1.transform.LookAt(Player.transform);
		EatingGuide.SetActive(false);

		random=new System.Random();
		randomInt=random.Next(1,3);

		Waitress1Animator.SetBool("StartTalking",true);

		PlayerDialogueOff.gameObject.SetActive(true);
		WaitressDialogueOn.gameObject.SetActive(true);
		DialogueOverlay.gameObject.SetActive(true);
		WelcomeDialogueNextButton.gameObject.SetActive(true);
		DialogueText.gameObject.SetActive(true);

		DialogueText.text=dialogues.ATMDialogue[CurrentDialogue];
		CurrentDialogue++;
	}

	/// <summary>
	/// At index 1 the player speaks a greeting chosen by randomInt, replaced by the client-task
	/// line when that task is active. At index 2 the waitress answers and the method re-runs itself
	/// after 2 seconds. At 3 the dialogue closes and routes the player onward.
	/// </summary>
	public void OnClickDialogueNextButton()
	{
		SoundManager.Instance.PlayTickSound();

		if(CurrentDialogue<3)
		{
			if (CurrentDialogue%2==1)
			{
				PlayerDialogueOff.gameObject.SetActive(false);
				WaitressDialogueOn.gameObject.SetActive(false);
				Waitress1Animator.SetBool("StartTalking",false);

				PlayerDialogueOn.gameObject.SetActive(true);
				WaitressDialogueOff.gameObject.SetActive(true);

				if(CurrentDialogue==1)
				{
					if(randomInt==1)
					{
						DialogueText.text=ConstantTexts.PlayerToGuide[1];
					}

					else if(randomInt==2)
					{
						DialogueText.text="Hello! I am new employee here, Where should I go??";
					}

					if(Constants.isTaskAssigned && Constants.currentTask==TaskName.Office_ClientToLunch)
					{
						DialogueText.text=ConstantTexts.PlayerToGuide[2];
					}
				}

				else
				{
					DialogueText.text=dialogues.ATMDialogue[CurrentDialogue];
				}
				CurrentDialogue++;
			}

			else
			{
				Waitress1Animator.SetBool("StartTalking",true);
				PlayerDialogueOff.gameObject.SetActive(true);
				WaitressDialogueOn.gameObject.SetActive(true);
				PlayerDialogueOn.gameObject.SetActive(false);
				WaitressDialogueOff.gameObject.SetActive(false);

				DialogueText.text=ConstantTexts.GuidingEmployee[1];
				WelcomeDialogueNextButton.gameObject.SetActive(false);
				CurrentDialogue++;
				StartCoroutine(NextDialogueWait());
			}
		}

		else
		{
			Waitress1Animator.SetBool("StartTalking",false);
			PlayerDialogueOff.gameObject.SetActive(false);
			WaitressDialogueOn.gameObject.SetActive(false);
			DialogueOverlay.gameObject.SetActive(false);
			WelcomeDialogueNextButton.gameObject.SetActive(false);
			DialogueText.gameObject.SetActive(false);

			// Routing: the client task and randomInt 1 both send the walking waitress and the
			// eating guide, while randomInt 2 opens the job guide and job trigger.
			if(Constants.isTaskAssigned && Constants.currentTask==TaskName.Office_ClientToLunch)
			{
				Waitress1.gameObject.SetActive(false);
				WalkingWaitress.gameObject.SetActive(true);
				WaitressTrigger.SetActive(false);
				EatingGuide.SetActive(true);
			}

			else if(randomInt==2)
			{
				WaitressTrigger.SetActive(false);
				DoJobGuide.gameObject.SetActive(true);
				DoJobTrigger.gameObject.SetActive(true);
				Waitress1.gameObject.SetActive(false);
				EatingTrigger.SetActive(false);
				WalkingWaitressJobGuide.SetActive(true);
			}

			else if(randomInt==1)
			{
				WaitressTrigger.SetActive(false);
				DoJobTrigger.SetActive(false);
				DoJobGuide.SetActive(false);
				EatingGuide.SetActive(true);
				Waitress1.gameObject.SetActive(false);
				WalkingWaitress.gameObject.SetActive(true);
			}

			CurrentDialogue=0;
			PlayerController.SetActive(true);
			IsTriggered=false;
		}
	}

	IEnumerator NextDialogueWait()
	{
		yield return new WaitForSeconds(2f);
		OnClickDialogueNextButton();
	}

	/// <summary>
	/// Swaps the player for the bartender pose and job camera and shows both customers. After a
	/// fade-in and 3 seconds, StartJobDialogue runs.
	/// </summary>
	public void StartJobActivity()
	{
		WalkingWaitressJobGuide.SetActive(false);
		PlayerController.SetActive(false);
		DoJobGuide.SetActive(false);
		Player.SetActive(false);
		PlayerJobCamera.gameObject.SetActive(true);
		PlayerDoingJob.gameObject.SetActive(true);
		Customer1.gameObject.SetActive(true);
		Customer2.gameObject.SetActive(true);
		StartCoroutine(StartJobConvo());
	}

	IEnumerator StartJobConvo()
	{
		FadeInFadeOut.instance.FadeIn();
		yield return new WaitForSeconds(3);
		StartJobDialogue();
	}

	/// <summary>
	/// The player speaks job line CurrentDialogue, normally 0.
	/// </summary>
	public void StartJobDialogue()
	{
		playerDoingJobAnimator.SetBool("StartTalking",true);
		PlayerDialogueOn.gameObject.SetActive(true);
		CustomerDialogueOff.gameObject.SetActive(true);
		DialogueOverlay.gameObject.SetActive(true);
		JobDialogueNextButton.gameObject.SetActive(true);
		DialogueText.gameObject.SetActive(true);

		DialogueText.text=dialogues.BarDrJobDialogues[CurrentDialogue];
		CurrentDialogue++;
	}

	/// <summary>
	/// Even indices are player lines and odd ones are customer lines. Clicks go 1 (customer), 2
	/// (player serves), 3 (customer), and then 4 closes the job. Unlike the other dialogues, this
	/// one plays no tick sound.
	/// </summary>
	public void OnClickJobDialogueNextButton()
	{
		if(CurrentDialogue<4)
		{
			if (CurrentDialogue%2==0)
			{
				if(CurrentDialogue==2)
				{
					// At index 2 the serve animation shows Martini2, and GiveMartini swaps it for
					// Martini1 a second later.
					playerDoingJobAnimator.SetTrigger("Serve");
					Martini2.SetActive(true);
					StartCoroutine(GiveMartini());

					CustomerAnimator.SetBool("StartTalking",false);
					PlayerDialogueOn.gameObject.SetActive(true);
					CustomerDialogueOff.gameObject.SetActive(true);
					PlayerDialogueOff.gameObject.SetActive(false);
					CustomerDialogueOn.gameObject.SetActive(false);

					DialogueText.text=dialogues.BarDrJobDialogues[CurrentDialogue];
					CurrentDialogue++;
				}

				else
				{
					playerDoingJobAnimator.SetBool("StartTalking",true);
					CustomerAnimator.SetBool("StartTalking",false);
					PlayerDialogueOn.gameObject.SetActive(true);
					CustomerDialogueOff.gameObject.SetActive(true);
					PlayerDialogueOff.gameObject.SetActive(false);
					CustomerDialogueOn.gameObject.SetActive(false);

					DialogueText.text=dialogues.BarDrJobDialogues[CurrentDialogue];
					CurrentDialogue++;
				}
				
			}

			else
			{
				playerDoingJobAnimator.SetBool("StartTalking",false);
				CustomerAnimator.SetBool("StartTalking",true);
				PlayerDialogueOn.gameObject.SetActive(false);
				CustomerDialogueOff.gameObject.SetActive(false);
				PlayerDialogueOff.gameObject.SetActive(true);
				CustomerDialogueOn.gameObject.SetActive(true);

				DialogueText.text=dialogues.BarDrJobDialogues[CurrentDialogue];
				CurrentDialogue++;
			}
		}

		else
		{
			playerDoingJobAnimator.SetBool("StartTalking",false);
			CustomerAnimator.SetBool("StartTalking",false);
			CustomerDialogueOn.gameObject.SetActive(false);
			PlayerDialogueOff.gameObject.SetActive(false);
			DialogueOverlay.gameObject.SetActive(false);
			DialogueText.gameObject.SetActive(false);
			PlayerController.SetActive(true);

			Customer1.gameObject.SetActive(false);
			Customer2.gameObject.SetActive(false);
			PlayerDoingJob.gameObject.SetActive(false);
			Martini1.SetActive(false);
			AccountBalance=AccountBalance+100;
			Player.SetActive(true);
			PlayerJobCamera.gameObject.SetActive(false);
			JobDialogueNextButton.gameObject.SetActive(false);
			Waitress1.gameObject.SetActive(true);
			WaitressTrigger.SetActive(true);
			EatingTrigger.SetActive(true);
			DoJobGuide.SetActive(true);
			DoJobTrigger.SetActive(true);
			IsTriggered=false;

			if(Constants.isTaskAssigned)
			{
				Constants.showLevelCompleteOnSceneChange=false;
				Constants.msgLevelComplete="Activity Completed.";
				Constants.rewardLevelComplete=1200;
			}

			RePositionPlayer();
			CurrentDialogue=0;
		}
	}

	IEnumerator GiveMartini()
	{
		yield return new WaitForSeconds(1f);
		Martini1.SetActive(true);
		Martini2.SetActive(false);
	}

	/// <summary>
	/// Sets the active task's deadline to 0, so it is never in the future. With no task active, it
	/// first marks one as assigned.
	/// </summary>
	public void OnClickOutOfCashButton()
	{
		if(Constants.isTaskAssigned)
		{
			Constants.endTimeForActiveTask=0;
		}

		else
		{
			Constants.isTaskAssigned=true;
			Constants.endTimeForActiveTask=0;
		}
	}

	/// <summary>
	/// Makes the active task's deadline the current time.
	/// </summary>
	public void ActivityFail()
	{
		Constants.endTimeForActiveTask=Time.time;
	}
}
