/*
 * Runs the office HUD: the boss conversation that hands out one task per turn, the step-by-step
 * printer activity, and the end of the client pickup. The conversation advances through
 * CurrentDialogue on each Next click. After acceptance it stores the task in Constants with a
 * deadline, advances UserPrefs.OfficeRoundRobin, then fades and repositions the player. The
 * printer activity is a state machine in state, moved by trigger callbacks, coroutine waits and
 * the Next button, and ends by setting completion data. OfficeActivitiesManager supplies the
 * camera, trigger and talking-character switches and reapplies the visible activity afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OfficeHUDScript : MonoBehaviour
{
    /// <summary>
    /// Printer progress: None before starting or after finishing, Step1 after first reaching the
    /// printer, Step2 once the cartridge is carried, Step3 once the print is picked up, Step4 while
    /// handing it to the boss.
    /// </summary>
    public enum PrinterActivityState
    {
        None,
        Step1,
        Step2,
        Step3,
        Step4
    }

    public GameObject Player;
	public GameObject PlayerController;
	public GameObject PlayerSpawnPosition;
    public GameObject PlayerPrinterActivitySpawnPosition;
    public GameObject PlayerCashBox;


	public GameObject OutsideGuide;
    public GameObject Client;
    public GameObject PickedUpClient;

    public Dialogues dialogues;
    public Image PlayerDialogueOn;
    public Image PlayerDialogueOff;
    public Image DialogueOverlay;
    public Text DialogueText;
    /// <summary>
    /// Position in the boss conversation: 1 after the player's opening line, 2 after the boss
    /// assigns the task, 3 after the accept reply; at 3 or more the next call closes the dialogue
    /// and resets this to 0.
    /// </summary>
    int CurrentDialogue = 0;
    System.Random random;
    /// <summary>
    /// Set by the printer activity's final step; RePositionPlayer reads it to choose between
    /// finishing and starting the printer activity.
    /// </summary>
    bool PrinterTaskCompleted;
    bool ClientPickUpCompleted;

    int num;

    /// <summary>
    /// True once the player has given the accept reply. It decides whether closing the conversation
    /// assigns a task and where RePositionPlayer puts the player. The printer's final step clears
    /// it.
    /// </summary>
    bool JobAccepted;
	public GameObject OfficeExit;

	Animator PlayerAnimator;

    public Text CoinsText;
    public OfficeActivitiesManager activitymanager;
    public GameObject FirstTimePopup;

    [Header("Player With Secratory")]
    public GameObject WorkingPlayer;
    public GameObject TalkingSecratory;
    public GameObject WorkingPlayerPointer;
    public GameObject CashBox;
    public Camera SecratoryCamera;
    public Image SecratoryDialogueOn;
    public Image SecratoryDialogueOff;
    public Button SecratoryDialogueNextButton;
    public Button SecratoryDialogueRejectButton;
    Animator SecratoryAnimator;
    Animator WorkingPlayerAnimator;

    [Header("Player With Boss")]
    public GameObject TalkingPlayer;
    public GameObject Boss;
    public GameObject BossPointer;
    public GameObject ClientToBossTrigger;
    public GameObject InterviewBossGuide;
    public Camera BossCamera;
    public Image BossDialogueOn;
    public Image BossDialogueOff;
    public Button BossDialogueNextButton;
    Animator BossAnimator;
    Animator TalkingPlayerAnimator;

    [Header("Client To Lunch Activity")]
    public GameObject TalkingSecratory1;
    public GameObject TalkinBoss1;
    public GameObject TalkingToPlayerBoss;
    public GameObject IdleSecratory;

    [Header("Printer Activity")]
    public GameObject PrinterActivity;
    public GameObject CartridgeTrigger;
    public GameObject LookAtBossPointer;
    public GameObject PlayerNearPrinter;
    public GameObject PlayerNearCartridge;
    public GameObject PlayerNearBoss;
    public GameObject NearBossTrigger;
    public GameObject PrinterGuide;
    public GameObject PrinterTrigger;
    public GameObject BossGuide;
    public GameObject Cartridge;
    public GameObject[] PlayerCartridge;
    public GameObject[] PlayerPrint;
    public GameObject PrintOnTable;
    public GameObject Printer;
    public GameObject LookAtPrinter;
    public GameObject LookAtCartridge;
    public Camera PrinterCamera;
    public Camera CartridgeCamera;
    Animator PlayerNearPrinterAnimator;
    Animator PlayerNearBossAnimator;
    Animator PlayerNearCartridgeAnimator;
    public Button PrinterActivityNextButton;
    public PrinterActivityState state;

    void Start()
    {
        // A first visit disables the controller and this HUD object behind the first-time popup,
        // and OnClickContinueButton re-enables both; the rest of Start still runs, so the
        // animators are cached either way.
        if (!UserPrefs.isEmployed)
        {
            FirstTimePopup.SetActive(true);
            PlayerController.SetActive(false);
            gameObject.SetActive(false);
        }

        // Shows the saved coins with a dollar prefix, e.g. 500 becomes "$ 500".
        CoinsText.text = "$ " + UserPrefs.totalCoins;
        JobAccepted = false;
        WorkingPlayerAnimator = WorkingPlayer.GetComponent<Animator>();
        SecratoryAnimator = TalkingSecratory.GetComponent<Animator>();
        BossAnimator = Boss.GetComponent<Animator>();
        TalkingPlayerAnimator = TalkingPlayer.GetComponent<Animator>();
        PlayerAnimator = Player.GetComponent<Animator>();
        CurrentDialogue = 0;
        random = new System.Random();
        PlayerNearBossAnimator = PlayerNearBoss.GetComponent<Animator>();
        PlayerNearPrinterAnimator = PlayerNearPrinter.GetComponent<Animator>();
        PlayerNearCartridgeAnimator = PlayerNearCartridge.GetComponent<Animator>();
    }

    void Update()
    {
    }

    /// <summary>
    /// Opens the boss conversation. It swaps the free player for the talking double and
    /// conversation cameras, fades in, and shows the player's opening line picked by the counter.
    /// CurrentDialogue is left at 1 so the first Next click gives the boss's reply. The
    /// opening-line array is indexed by UserPrefs.OfficeRoundRobin, so it needs an entry for every
    /// counter value that is reached.
    /// </summary>
    public void StartBossConversation()
    {
        // On the client-to-lunch turn the two characters talking to each other are replaced by a
        // boss facing the player and an idle secretary.
        if (UserPrefs.OfficeRoundRobin == 3)
        {
            TalkingSecratory1.SetActive(false);
            TalkinBoss1.SetActive(false);
            TalkingToPlayerBoss.SetActive(true);
            IdleSecratory.SetActive(true);
        }
        InterviewBossGuide.SetActive(false);
        activitymanager.SetTriggers(false);
        Player.SetActive(false);
        activitymanager.SetTalkingPlayer(true);
        activitymanager.SetCameras(true);
        FadeInFadeOut.instance.FadeIn();
        PlayerController.SetActive(false);
        DialogueOverlay.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);
        PlayerDialogueOn.gameObject.SetActive(true);
        BossDialogueOff.gameObject.SetActive(true);
        BossDialogueNextButton.GetComponentInChildren<Text>().text = "Next";
        BossDialogueNextButton.gameObject.SetActive(true);
        activitymanager.SetPlayerAnimator(true);
        activitymanager.SetBossAnimator(false);
        DialogueText.text = ConstantTexts.Office_PlayerDialogue1[UserPrefs.OfficeRoundRobin];
        CurrentDialogue++;
    }

    /// <summary>
    /// Each call moves the conversation one step. An odd CurrentDialogue below 3 shows the boss
    /// assigning the task. An even one below 3 shows the player's accept reply, hides the button
    /// and schedules another call two seconds later through BossDialogueWait. At 3 or more the
    /// dialogue closes. A fresh conversation runs 1 boss line, 2 player reply, 3 close, and the
    /// close needs no click.
    /// </summary>
    public void OnClickBossDialogueNextButton()
    {
        SoundManager.Instance.PlayTickSound();

        if (CurrentDialogue < 3)
        {
            if (CurrentDialogue % 2 == 1)
            {
                activitymanager.SetPlayerAnimator(false);
                activitymanager.SetBossAnimator(true);
                PlayerDialogueOff.gameObject.SetActive(true);
                BossDialogueOn.gameObject.SetActive(true);
                PlayerDialogueOn.gameObject.SetActive(false);
                BossDialogueOff.gameObject.SetActive(false);
                // The button reads Ok instead of Next only for employed players.
                if (UserPrefs.isEmployed)
                {
                    BossDialogueNextButton.GetComponentInChildren<Text>().text = "Ok";
                }
                DialogueText.text = ConstantTexts.Office_TaskAssign[UserPrefs.OfficeRoundRobin];
                // On the cash deposit turn the cash box appears with the boss's instructions.
                if (UserPrefs.OfficeRoundRobin == 2)
                {
                    CashBox.SetActive(true);
                }
                CurrentDialogue++;
            }
            else
            {
                activitymanager.SetPlayerAnimator(true);
                activitymanager.SetBossAnimator(false);
                PlayerDialogueOff.gameObject.SetActive(false);
                BossDialogueOn.gameObject.SetActive(false);
                PlayerDialogueOn.gameObject.SetActive(true);
                BossDialogueOff.gameObject.SetActive(true);
                BossDialogueNextButton.GetComponentInChildren<Text>().text = "Next";
                BossDialogueNextButton.gameObject.SetActive(false);
                DialogueText.text = ConstantTexts.Office_PlayerAcceptReply[UserPrefs.OfficeRoundRobin];
                JobAccepted = true;
                CurrentDialogue++;
                StartCoroutine(BossDialogueWait());
            }
        }
        else
        {
            activitymanager.SetPlayerAnimator(false);
            activitymanager.SetBossAnimator(false);
            PlayerDialogueOn.gameObject.SetActive(false);
            BossDialogueOff.gameObject.SetActive(false);
            DialogueOverlay.gameObject.SetActive(false);
            BossDialogueNextButton.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);
            CurrentDialogue = 0;
            // Only an accepted offer assigns a task. Each counter value picks the task and shows
            // its hint. The deadline is set from the current game time: 600 seconds for most
            // tasks, 180 for the printer. For example, accepting the printer at Time.time 50 gives
            // a deadline of 230.
            if (JobAccepted)
            {
                if (UserPrefs.OfficeRoundRobin == 3)
                {
                    Constants.currentTask = TaskName.Office_ClientToLunch;
                    GTTInfoManager.instance.ActivateInfo(InfoState.Top,ConstantTexts.Office_Hints_OnTaskAssign[UserPrefs.OfficeRoundRobin]);
                    Constants.endTimeForActiveTask = Time.time + 600;
                    Constants.isTaskAssigned = true;
                    ClientPickUpCompleted = false;
                }
                else if (UserPrefs.OfficeRoundRobin == 0)
                {
                    Constants.currentTask = TaskName.Office_Printer;
                    GTTInfoManager.instance.ActivateInfo(InfoState.Top,ConstantTexts.Office_Hints_OnTaskAssign[UserPrefs.OfficeRoundRobin]);
                    Constants.endTimeForActiveTask = Time.time + 180;
                    Constants.isTaskAssigned = true;
                }
                else if (UserPrefs.OfficeRoundRobin == 1)
                {
                    Constants.currentTask = TaskName.Office_ClientPickUp;
                    GTTInfoManager.instance.ActivateInfo(InfoState.Top,ConstantTexts.Office_Hints_OnTaskAssign[UserPrefs.OfficeRoundRobin]);
                    Constants.endTimeForActiveTask = Time.time + 600;
                    Constants.isTaskAssigned = true;
                }
                else if (UserPrefs.OfficeRoundRobin == 2)
                {
                    Constants.currentTask =  TaskName.Office_CashWithdrawal;
                    GTTInfoManager.instance.ActivateInfo(InfoState.Top,ConstantTexts.Office_Hints_OnTaskAssign[UserPrefs.OfficeRoundRobin]);
                    Constants.endTimeForActiveTask = Time.time + 600;
                    Constants.isTaskAssigned = true;
                }
                GTTSceneManager.instance.ActivityStart();

                if (UserPrefs.OfficeRoundRobin == 0)
                {
                    // The event name appends the enum member's name, e.g.
                    // Gameplay:Accept:TaskAssignOffice_Printer.
                    GAManager.Instance.LogDesignEvent("Gameplay:Accept:TaskAssign" + TaskName.Office_Printer);
                }
				else if (UserPrefs.OfficeRoundRobin == 1)
				{
					GAManager.Instance.LogDesignEvent("Gameplay:Accept:TaskAssign" + TaskName.Office_ClientPickUp);
				}
				else if (UserPrefs.OfficeRoundRobin == 2)
				{
					GAManager.Instance.LogDesignEvent("Gameplay:Accept:TaskAssign" + TaskName.Office_CashWithdrawal);
				}
				else if (UserPrefs.OfficeRoundRobin == 3)
				{
					GAManager.Instance.LogDesignEvent("Gameplay:Accept:TaskAssign" + TaskName.Office_ClientToLunch);
				}
				// Advances to the next of the four turns, wrapping 3 back to 0, and saves it; for
				// the printer, OfficeActivitiesManager.ResetTrigger pulls it back to 0 while that
				// task is assigned.
				UserPrefs.OfficeRoundRobin = (UserPrefs.OfficeRoundRobin + 1) % 4;
                UserPrefs.Save();
            }
            // Runs whether or not a task was assigned, so the player leaves the conversation view
            // in both cases.
            StartCoroutine(SetPlayerPosition());
        }
    }

    /// <summary>
    /// Keeps the player's accept reply on screen for two seconds before the conversation closes
    /// itself.
    /// </summary>
    IEnumerator BossDialogueWait()
    {
        yield return new WaitForSeconds(2);
        OnClickBossDialogueNextButton();
    }

    /// <summary>
    /// Fades out and waits two seconds while the screen is dark. It then turns off the conversation
    /// cameras and talking double, brings the player back and hands placement to RePositionPlayer.
    /// </summary>
    IEnumerator SetPlayerPosition()
    {
        FadeInFadeOut.instance.FadeOut();
        yield return new WaitForSeconds(2);
        activitymanager.SetCameras(false);
        Player.SetActive(true);
        activitymanager.SetTalkingPlayer(false);
        RePositionPlayer();
    }

    /// <summary>
    /// Decides where the player continues after a conversation or activity. A finished printer task
    /// sets the completion message and the 1200 reward and deactivates this HUD, yet the method
    /// keeps running. Otherwise the player goes to the office spawn, or to the printer spawn when
    /// the printer task was accepted, and ResetTrigger reapplies the visible activity. An
    /// unfinished printer task then starts from None, and an assigned client-to-lunch task shows
    /// the client.
    /// </summary>
    void RePositionPlayer()
    {
        if (Constants.currentTask == TaskName.Office_Printer && PrinterTaskCompleted)
        {
            PlayerController.SetActive(false);
            Constants.showLevelCompleteOnSceneChange = false;
            Constants.msgLevelComplete = "Activity Completed.";
            Constants.rewardLevelComplete = 1200;
            gameObject.SetActive(false);
        }

        // Without an accepted job the boss triggers return so the player can talk to the boss
        // again, and this branch does not re-enable the controller.
        if (!JobAccepted)
        {
            BossGuide.SetActive(false);
            activitymanager.SetTriggers(true);
            activitymanager.ResetTrigger();
            Player.transform.position = PlayerSpawnPosition.transform.position;
            Player.transform.rotation = PlayerSpawnPosition.transform.rotation;
        }
        else
        {
            activitymanager.SetTriggers(false);
            // Non-printer tasks start from the office spawn with the outside guide shown.
            if (Constants.currentTask != TaskName.Office_Printer)
            {
                PlayerController.SetActive(true);
                Player.transform.position = PlayerSpawnPosition.transform.position;
                Player.transform.rotation = PlayerSpawnPosition.transform.rotation;
                OutsideGuide.SetActive(true);
            }
            else
            {
                PlayerController.SetActive(true);
                Player.transform.position = PlayerPrinterActivitySpawnPosition.transform.position;
                Player.transform.rotation = PlayerPrinterActivitySpawnPosition.transform.rotation;
            }
            activitymanager.ResetTrigger();
        }
        FadeInFadeOut.instance.FadeIn();
        // Setting state to None first is what lets PrinterActivityStep1 take its opening branch.
        if (Constants.currentTask == TaskName.Office_Printer && !PrinterTaskCompleted)
        {
            state = PrinterActivityState.None;
            PlayerController.SetActive(true);
            StartPrinterActivity();
        }
        if (Constants.isTaskAssigned && Constants.currentTask == TaskName.Office_ClientToLunch)
        {
            PlayerController.SetActive(true);
            Client.SetActive(true);
        }
		
    }

    /// <summary>
    /// Hides the office exit and shows the printer guide and trigger; nothing more happens until
    /// PrinterActivityStep1 is called.
    /// </summary>
    void StartPrinterActivity()
    {
        PrinterTaskCompleted = false;
        OfficeExit.SetActive(false);
        PrinterActivity.SetActive(true);
        PrinterGuide.SetActive(true);
        PrinterTrigger.SetActive(true);
    }

    /// <summary>
    /// Handles reaching the printer in two states. From None it switches to the printer close-up,
    /// shows the first printer line with the Next button and moves to Step1. From Step2, with the
    /// cartridge carried, it hides the carried cartridge and fades out, and PrinterStep2Wait then
    /// fades in and runs PrinterActivityStep2. In Step1, Step3 or Step4 it does nothing.
    /// </summary>
    public void PrinterActivityStep1()
    {
        if (state == PrinterActivityState.None)
        {
            PrinterTrigger.SetActive(false);
            Player.SetActive(false);
            PlayerController.SetActive(false);
            PlayerNearPrinter.SetActive(true);
            PrinterCamera.gameObject.SetActive(true);
            PlayerNearPrinter.transform.rotation = LookAtPrinter.transform.rotation;
            PlayerDialogueOn.gameObject.SetActive(true);
            DialogueOverlay.gameObject.SetActive(true);
            DialogueText.gameObject.SetActive(true);
            DialogueText.text = ConstantTexts.Office_PrinterActivityDialogues[0];
            PrinterActivityNextButton.gameObject.SetActive(true);
            PrinterGuide.SetActive(false);
            state = PrinterActivityState.Step1;
        }
        else if (state == PrinterActivityState.Step2)
        {
            for (int i = 0; i < PlayerCartridge.Length; i++)
            {
                PlayerCartridge[i].SetActive(false);
            }

            FadeInFadeOut.instance.FadeOut();
            StartCoroutine(PrinterStep2Wait());

        }
    }

    IEnumerator PrinterStep2Wait()
    {
        yield return new WaitForSeconds(2f);
        FadeInFadeOut.instance.FadeIn();
        PrinterActivityStep2();
    }


    /// <summary>
    /// Shows the printer close-up and plays the Serve trigger; PickPrintWait hands over the print
    /// one second later and moves to Step3.
    /// </summary>
    public void PrinterActivityStep2()
    {
        PrinterGuide.SetActive(false);
        PrinterTrigger.SetActive(false);
        Player.SetActive(false);
        PlayerController.SetActive(false);
        PrinterCamera.gameObject.SetActive(true);
        PlayerNearPrinter.SetActive(true);
        PlayerNearPrinter.transform.rotation = LookAtPrinter.transform.rotation;
        DialogueOverlay.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);
        PlayerNearPrinterAnimator.SetTrigger("Serve");
        StartCoroutine(PickPrintWait());
    }

    /// <summary>
    /// Next button for the printer activity, acting by state. In Step1 it returns control and shows
    /// the cartridge trigger while state stays Step1, so PrinterActivityStep1 ignores the printer
    /// until the cartridge is picked up. In Step3 it sends the player toward the boss. In Step4 it
    /// ends the activity, and GivePrintWait calls it then without a click. In None or Step2 nothing
    /// happens.
    /// </summary>
    public void OnClickPrinterActivityNextButton()
    {
        if (state == PrinterActivityState.Step1)
        {

            CartridgeTrigger.SetActive(true);
            PlayerController.SetActive(true);
            Player.SetActive(true);
            PlayerNearPrinter.SetActive(false);
            PrinterCamera.gameObject.SetActive(false);
            DialogueOverlay.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);
            PlayerDialogueOn.gameObject.SetActive(false);
            PrinterActivityNextButton.gameObject.SetActive(false);

        }
        else if (state == PrinterActivityState.Step3)
        {
            SoundManager.Instance.PlayTickSound();

            PlayerNearPrinter.SetActive(false);
            DialogueOverlay.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);
            PlayerDialogueOn.gameObject.SetActive(false);
            BossGuide.SetActive(true);
            PrinterActivityNextButton.gameObject.SetActive(false);
            // The player is turned to face the boss pointer before control returns.
            Player.transform.rotation = LookAtBossPointer.transform.rotation;
            PrinterCamera.gameObject.SetActive(false);
            Player.SetActive(true);
            PlayerController.SetActive(true);
            NearBossTrigger.SetActive(true);
        }
        else if (state == PrinterActivityState.Step4)
        {
            // Ends the printer activity. It clears the acceptance, restores the scene cartridge,
            // hides the table print, returns state to None and re-enables the boss triggers. It
            // then advances and saves the counter and records the 1200 reward before this HUD
            // deactivates itself.
            JobAccepted = false;
            PlayerNearBoss.SetActive(false);
            DialogueOverlay.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);
            PlayerDialogueOn.gameObject.SetActive(false);
            PrinterActivityNextButton.gameObject.SetActive(false);
            BossGuide.SetActive(false);
            OfficeExit.SetActive(true);
            BossCamera.gameObject.SetActive(false);
            PrintOnTable.SetActive(false);
            Cartridge.SetActive(true);
            NearBossTrigger.SetActive(false);
            state = PrinterActivityState.None;
            PrinterActivity.SetActive(false);
            activitymanager.SetTriggers(true);
            UserPrefs.OfficeRoundRobin = (UserPrefs.OfficeRoundRobin + 1) % 4;
            UserPrefs.Save();
            PrinterTaskCompleted = true;
            PlayerController.SetActive(false);
            Constants.showLevelCompleteOnSceneChange = false;
            Constants.msgLevelComplete = "Activity Completed.";
            Constants.rewardLevelComplete = 1200;
            gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Called at the cartridge: switches to the cartridge close-up and plays Serve, then
    /// PickCartridgeWait continues after one second.
    /// </summary>
    public void PickUpCartridge()
    {
        CartridgeTrigger.SetActive(false);
        PlayerNearCartridge.SetActive(true);
        Player.SetActive(false);
        CartridgeCamera.gameObject.SetActive(true);

        PlayerNearCartridgeAnimator.SetTrigger("Serve");
        StartCoroutine(PickCartridgeWait());
    }

    /// <summary>
    /// One second in, the scene cartridge is swapped for the carried copies and the second printer
    /// line shows; LeaveCartridgeWait closes the close-up two seconds later.
    /// </summary>
    IEnumerator PickCartridgeWait()
    {
        yield return new WaitForSeconds(1f);
        Cartridge.SetActive(false);
        SoundManager.Instance.Play1ShotPickAThing();
        for (int i = 0; i < PlayerCartridge.Length; i++)
        {
            PlayerCartridge[i].SetActive(true);
        }
        PlayerDialogueOn.gameObject.SetActive(true);
        DialogueOverlay.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);
        DialogueText.text = ConstantTexts.Office_PrinterActivityDialogues[1];
        PlayerController.SetActive(false);

        StartCoroutine(LeaveCartridgeWait());

    }

    /// <summary>
    /// Returns control, shows the printer guide and trigger again and sets Step2, the state
    /// PrinterActivityStep1 needs for its second branch.
    /// </summary>
    IEnumerator LeaveCartridgeWait()
    {
        yield return new WaitForSeconds(2f);
        PlayerNearCartridge.SetActive(false);
        CartridgeCamera.gameObject.SetActive(false);
        PlayerDialogueOn.gameObject.SetActive(false);
        DialogueOverlay.gameObject.SetActive(false);
        DialogueText.gameObject.SetActive(false);
        Player.SetActive(true);
        PlayerController.SetActive(true);
        PrinterTrigger.SetActive(true);
        PrinterGuide.SetActive(true);
        DialogueText.text = string.Empty;
        state = PrinterActivityState.Step2;
    }

    /// <summary>
    /// One second after Serve the print appears in the player's hands. State moves to Step3, and
    /// the Next button lets the player go on.
    /// </summary>
    IEnumerator PickPrintWait()
    {
        yield return new WaitForSeconds(1f);
        SoundManager.Instance.Play1ShotPickAThing();
        for (int i = 0; i < PlayerPrint.Length; i++)
        {
            PlayerPrint[i].SetActive(true);
        }
        state = PrinterActivityState.Step3;
        DialogueText.text = ConstantTexts.Office_PrinterActivityDialogues[2];

        PrinterActivityNextButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called at the boss with the print: switches to the boss close-up, shows the fourth printer
    /// line, plays GiveMenu and sets Step4 before GivePrintWait closes the activity.
    /// </summary>
    public void PrinterActivityStep3()
    {
        NearBossTrigger.SetActive(false);
        PlayerNearBoss.SetActive(true);
        Player.SetActive(false);
        PlayerController.SetActive(false);
        BossGuide.SetActive(false);
        BossCamera.gameObject.SetActive(true);
        DialogueOverlay.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);
        PlayerDialogueOn.gameObject.SetActive(true);
        DialogueText.text = ConstantTexts.Office_PrinterActivityDialogues[3];
        PlayerNearBossAnimator.SetTrigger("GiveMenu");
        state = PrinterActivityState.Step4;

        StartCoroutine(GivePrintWait());
    }

    /// <summary>
    /// After one second PlayerPrint[1] is detached from its parent, so it keeps its world position
    /// and no longer moves or hides with that parent; PlayerPrint needs at least two entries. Two
    /// seconds later the Step4 branch of the Next handler runs.
    /// </summary>
    IEnumerator GivePrintWait()
    {
        yield return new WaitForSeconds(1f);
        SoundManager.Instance.Play1ShotPickAThing();
        PlayerPrint[1].transform.SetParent(null);
        yield return new WaitForSeconds(2f);
        OnClickPrinterActivityNextButton();

    }

    /// <summary>
    /// Ends the client pickup: hides PickedUpClient, fades out and starts ClientBossTalk.
    /// </summary>
    public void ActivityCompleted()
    {
        PickedUpClient.SetActive(false);
        FadeInFadeOut.instance.FadeOut();
        StartCoroutine(ClientBossTalk());

    }

    /// <summary>
    /// Two seconds into the fade, the player, boss group and triggers are hidden and the
    /// client-boss cutscene plays for five seconds. Then the completion message and reward are set,
    /// the counter advances and saves, and this HUD deactivates. SetPlayerPosition is started on
    /// activitymanager because a coroutine cannot be started or kept running on an inactive
    /// GameObject.
    /// </summary>
    IEnumerator ClientBossTalk()
    {
        yield return new WaitForSeconds(2f);
        Player.SetActive(false);
        PlayerController.SetActive(false);
        activitymanager.SetBoss(false);
        activitymanager.SetTriggers(false);
        activitymanager.ClientToBossTrigger.SetActive(false);
        activitymanager.ClientBossCutScene.SetActive(true);
        FadeInFadeOut.instance.FadeIn();
        yield return new WaitForSeconds(5f);
        ClientPickUpCompleted = true;
        Constants.showLevelCompleteOnSceneChange = false;
        Constants.msgLevelComplete = "Activity Completed..";
        Constants.rewardLevelComplete = 1200;
        UserPrefs.OfficeRoundRobin = (UserPrefs.OfficeRoundRobin + 1) % 4;
        UserPrefs.Save();
        gameObject.SetActive(false);
        activitymanager.StartCoroutine(SetPlayerPosition());
        
    }

    /// <summary>
    /// Continue on the first-time popup: marks the player employed and saves it, so
    /// OfficeActivitiesManager skips the interview setup later, then restores the controller and
    /// this HUD that Start turned off.
    /// </summary>
    public void OnClickContinueButton()
    {
        UserPrefs.isEmployed = true;
        UserPrefs.Save();
        FirstTimePopup.SetActive(false);
        PlayerController.SetActive(true);
        gameObject.SetActive(true);
    }
}
