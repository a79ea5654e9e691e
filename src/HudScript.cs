/*
 * Runs a bank scene in which a secretary conversation points the player to one of several
 * activities: an ATM, a cash deposit, a counter job or a loan. The ATM is a small screen state
 * machine driven by currentATMState. The deposit, job and loan activities each hide the player,
 * switch to their own character, camera and dialogue script, and step through lines with a Next
 * button. All conversations share the CurrentDialogue counter and the same overlay, text and
 * speaker images. The counter must be 0 when a conversation starts, and each closing branch resets
 * it. Money moves only between the AccountBalance and CashOnHand fields. The ATM, deposit, job and
 * loan activities all leave through RePositionPlayer, which sends the player back to the spawn
 * point and, during the cash-withdrawal task, records the reward and switches this object off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class HudScript : MonoBehaviour {

    //Main Objects References

    public GameObject player;
    public GameObject PlayerSpawnPosition;
    public GameObject BankSecratory;
    /// <summary>
    /// WalkingGirl and BankSecratory take turns in the scene: the task branch of the secretary
    /// conversation shows WalkingGirl and hides the secretary, and StartDepositActivity reverses
    /// the swap.
    /// </summary>
    public GameObject WalkingGirl;
    /// <summary>
    /// Turned off while the secretary is talking, and by Start outside the cash-withdrawal task;
    /// RePositionPlayer turns it back on after every activity.
    /// </summary>
    public GameObject SecratoryTrigger;
    public GameObject PlayerController;
    public Dialogues dialogues;
    /// <summary>
    /// One counter shared by the secretary, deposit, job and loan conversations; it indexes the
    /// active dialogue array. Only one conversation may run at a time, and each expects it to be 0
    /// at its start.
    /// </summary>
    int CurrentDialogue;
    public GameObject ATMGuide;
    public GameObject LoanGuide;
    public GameObject DepositGuide;
    public GameObject JobGuide;
    public GameObject OutOfCoinsPopup;
    /// <summary>
    /// Only Customer2's animator is cached, so only Customer2 is animated as the speaker during the
    /// job dialogue.
    /// </summary>
    private Animator CustomerAnimator;
    private Animator PlayerOnJobAnimator;
    private Animator BankSecratoryAnimator;

    //Main Objects Triggers

    public GameObject ATMTrigger;
    public GameObject DepositTrigger;
    public GameObject LoanTrigger;
    public GameObject JobTrigger;
    public GameObject ExitTrigger;

    //hud stuff

    public Text CoinsText;
    public Image ATMImage;
    /// <summary>
    /// Each speaker has an On and an Off image, and the handlers show one of each pair depending on
    /// whose turn it is. PlayerDialogueOn/Off are shared by every conversation.
    /// </summary>
    public Image PlayerDialogueOn, PlayerDialogueOff, EmpDialogueOn, EmpDialogueOff;
    public Image DialogueOverlay;
    public Text DialogueText;
    public Button ATMDialogueNextButton;
    public Text BalanceInquiryText, CashText;

    //ATM stuff

    ATMState currentATMState;
    [Header("ATM Screens")]
    public GameObject ATMMainScreen, CashWithdrawalScreen, BalanceInquiryScreen ;
    public GameObject AnotherTransactionScreen, CollectCashScreen,InsufficientCashScreen;

    /// <summary>
    /// Starting money for the scene. The ATM moves money from AccountBalance to CashOnHand, a
    /// deposit moves it the other way, and the job and loan add to AccountBalance. Both are plain
    /// fields of this component and are separate from UserPrefs.totalCoins shown in CoinsText.
    /// </summary>
    int AccountBalance = 7500;
    int CashOnHand = 3000;

    //Deposit stuff
    [Header("Player For Deposit")]
    public GameObject PlayerForDeposit;
    public Camera DepositCamera;
    public Button DepositNextButton ;
    public Button DepositAmount1, DepositAmount2, DepositAmount3;
    private Animator PlayerForDepositAnimator;
    public GameObject DepositEmployee;
    private Animator DepositEmployeeAnimator;
    public GameObject DepositCash;

    //Job objects

    [Header("Player On Job")]
    public GameObject PlayerOnJob;
    public GameObject Customer1;
    public GameObject Customer2;
    public Camera JobCamera;
    public Image CustomerDialogueOn;
    public Image CustomerDialogueOf;
    public Button JobDialogueNextButton;
    public GameObject JobCash;

    //Loan object

    [Header("Player For Loan Activity")]
    public GameObject PlayerForLoan;
    public GameObject LoanEmployee ;
    public Image LoanEmpDialogueOn, LoanEmpDialogueOf;
    public Camera LoanCamera;
    public Button LoanDialogueNextButton ;
    public Button LoanAmount1, LoanAmount2, LoanAmount3;
    Animator PlayerForLoanAnimator;
    Animator LoanEmployeeAnimator;

    /// <summary>
    /// randomInt is compared against 1, 2 and 4 when the secretary conversation picks the player's
    /// question and the guide to show. randomJob, which is 1 or 2, picks which job script is read.
    /// </summary>
    int randomInt;
    int randomJob;
    /// <summary>
    /// Created in Start, so StartBankJob only works after Start has run.
    /// </summary>
    System.Random random;
    /// <summary>
    /// Cleared at the end of the secretary conversation and in RePositionPlayer; nothing in this
    /// class sets it to true.
    /// </summary>
    public bool IsTriggered;

    /// <summary>
    /// Caches the animators and sets which triggers are open. Every referenced object is
    /// dereferenced here without a null check, so an unassigned one in the inspector throws at
    /// scene start.
    /// </summary>
    void Start () {

        random = new System.Random();

        CustomerAnimator = Customer2.GetComponent<Animator>();
        PlayerOnJobAnimator = PlayerOnJob.GetComponent<Animator>();
        BankSecratoryAnimator = BankSecratory.GetComponent<Animator>();
        PlayerForLoanAnimator = PlayerForLoan.GetComponent<Animator>();
        PlayerForDepositAnimator = PlayerForDeposit.GetComponent<Animator>();
        DepositEmployeeAnimator = DepositEmployee.GetComponent<Animator>();
        LoanEmployeeAnimator = LoanEmployee.GetComponent<Animator>();

        // Shows the starting CashOnHand, for example "$ 3000", before any activity has changed it.
        UpdateCashOnHand();

        // During the cash-withdrawal task only the deposit trigger is open, and SecratoryTrigger
        // keeps its scene state. Otherwise only the exit trigger is open and the secretary trigger
        // is closed as well.
        if (Constants.isTaskAssigned && Constants.currentTask == TaskName.Office_CashWithdrawal)
        {
            ATMTrigger.SetActive(false);
            LoanTrigger.SetActive(false);
            DepositTrigger.SetActive(true);
            JobTrigger.SetActive(false);
            ExitTrigger.SetActive(false);
        }
        else
        {
            ATMTrigger.SetActive(false);
            LoanTrigger.SetActive(false);
            DepositTrigger.SetActive(false);
            JobTrigger.SetActive(false);
            ExitTrigger.SetActive(true);
            SecratoryTrigger.SetActive(false);
        }

        // This is the saved coin total, not CashOnHand, which goes to CashText instead.
        CoinsText.text = "$ " + UserPrefs.totalCoins;

    }

    private void Update()
    {
    }

    /// <summary>
    /// Opens the secretary conversation. It freezes player control and hides every guide, so only
    /// the guide picked on turn 2 is visible. It turns the secretary toward the player, shows
    /// GuidingEmployee[0] and moves the counter from 0 to 1, so the first Next click takes the
    /// player's turn.
    /// </summary>
    public void StartDialogue()
    {
        SecratoryTrigger.SetActive(false);

            PlayerController.SetActive(false);
            ATMGuide.SetActive(false);
            LoanGuide.SetActive(false);
            DepositGuide.SetActive(false);
            JobGuide.SetActive(false);

            // With randomInt at 10, none of the 1, 2 or 4 checks in OnClickDialogueNextButton
            // match, and the choice falls to the cash-withdrawal task check.
            randomInt = 10;

            BankSecratory.transform.LookAt(player.transform);
            BankSecratoryAnimator.SetBool("StartTalking", true);


            PlayerDialogueOff.gameObject.SetActive(true);
            EmpDialogueOn.gameObject.SetActive(true);

            DialogueOverlay.gameObject.SetActive(true);
            ATMDialogueNextButton.gameObject.SetActive(true);
            DialogueText.gameObject.SetActive(true);

            DialogueText.text = ConstantTexts.GuidingEmployee[0];
            
            CurrentDialogue++;
    }

    /// <summary>
    /// Advances the secretary conversation one turn per call. Counter 1 (odd) shows the player's
    /// question and moves to 2. Counter 2 (even) shows the employee's answer, reveals a guide,
    /// hides Next, moves to 3 and schedules NextDialogueWait. Counter 3 fails the &lt; 3 test and
    /// closes the conversation.
    /// </summary>
    public void OnClickDialogueNextButton()
    {

        if (CurrentDialogue < 3)
        {
            // Below 3, an odd counter can only be 1, the player's turn.
            if (CurrentDialogue % 2 == 1)
            {

                PlayerDialogueOff.gameObject.SetActive(false);
                BankSecratoryAnimator.SetBool("StartTalking", false);
                EmpDialogueOn.gameObject.SetActive(false);

                PlayerDialogueOn.gameObject.SetActive(true);
                EmpDialogueOff.gameObject.SetActive(true);

                if (CurrentDialogue == 1)
                {
                    // If no branch matches, DialogueText keeps showing the previous line.
                    if (randomInt == 1)
                    {
                        DialogueText.text = "Hello! Where can I find an ATM machine?";
                    }
                    else if (randomInt == 2)
                    {
                        DialogueText.text = "Hello! Where should I go to apply for loan?";
                    }
                    else if (Constants.isTaskAssigned && Constants.currentTask == TaskName.Office_CashWithdrawal)
                    {
                        DialogueText.text = ConstantTexts.PlayerToGuide[0];
                    }
                    else if (randomInt == 4)
                    {
                        DialogueText.text = "Hello! I am new employee, where is my seat?";
                    }
                }
                else
                {
                    DialogueText.text = dialogues.ATMDialogue[CurrentDialogue];
                }
                CurrentDialogue++;
            }

            else
            {
                BankSecratoryAnimator.SetBool("StartTalking", true);
                PlayerDialogueOff.gameObject.SetActive(true);
                EmpDialogueOn.gameObject.SetActive(true);

                PlayerDialogueOn.gameObject.SetActive(false);
                EmpDialogueOff.gameObject.SetActive(false);

                // The guide is revealed on the employee's turn. Each branch also closes
                // SecratoryTrigger, so the talk cannot restart until RePositionPlayer reopens it.
                if (CurrentDialogue == 2)
                {
                    if (randomInt == 1)
                    {
                        ATMGuide.SetActive(true);
                        SecratoryTrigger.SetActive(false);
                    }

                    else if (randomInt == 2)
                    {
                        LoanGuide.SetActive(true);
                        SecratoryTrigger.SetActive(false);
                    }

                    else if (Constants.isTaskAssigned && Constants.currentTask== TaskName.Office_CashWithdrawal)
                    {
                        // In the task case the secretary is replaced by WalkingGirl and
                        // DepositGuide is shown; StartDepositActivity undoes this swap.
                        WalkingGirl.SetActive(true);
                        BankSecratory.SetActive(false);
                        DepositGuide.SetActive(true);
                        SecratoryTrigger.SetActive(false);
                    }

                    else if (randomInt == 4)
                    {
                        JobGuide.SetActive(true);
                        SecratoryTrigger.SetActive(false);
                    }

                }

                // With Next hidden, the only way forward from here is the timed call in
                // NextDialogueWait.
                ATMDialogueNextButton.gameObject.SetActive(false);

                DialogueText.text = ConstantTexts.GuidingEmployee[1];
                CurrentDialogue++;

                StartCoroutine(NextDialogueWait());
            }
        }
        else
        {
            IsTriggered = false;

            BankSecratoryAnimator.SetBool("StartTalking", false);

            PlayerDialogueOff.gameObject.SetActive(false);
            EmpDialogueOn.gameObject.SetActive(false);

            DialogueOverlay.gameObject.SetActive(false);
            ATMDialogueNextButton.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);

            IsTriggered = false;
            CurrentDialogue = 0;
            PlayerController.SetActive(true);
        }
    }

    /// <summary>
    /// Waits 2 seconds, then advances again; by then the counter is 3, so this call closes the
    /// conversation.
    /// </summary>
    IEnumerator NextDialogueWait()
    {
        yield return new WaitForSeconds(2);
        OnClickDialogueNextButton();
    }

    /// <summary>
    /// Enters the ATM. Player control stays off until RePositionPlayer restores it, and the state
    /// starts at MAINSCREEN so Back from here leaves the ATM.
    /// </summary>
    public void StartATMActivities()
    {
        PlayerController.SetActive(false);


        ATMImage.gameObject.SetActive(true);
        currentATMState = ATMState.MAINSCREEN;
        ATMMainScreen.SetActive(true);
    }

    /// <summary>
    /// One value per ATM screen; the handlers keep exactly one of these screens active and the
    /// state in step with it.
    /// </summary>
    public enum ATMState
    {
        MAINSCREEN,
        CASHWITHDRAWALSCREEN,
        BALANCEINQUIRYSCREEN,
        ANOTHERTRANSACTIONSCREEN,
        COLLECTCASHSCREEN,
        INSUFFICIENTCASHSCREEN
    }

    /// <summary>
    /// Moves from the main menu to the amount selection, where OnClickAmountButton or Back take
    /// over.
    /// </summary>
    public void OnClickCashWithdrawalButton()
    {
        ATMMainScreen.SetActive(false);
        currentATMState = ATMState.CASHWITHDRAWALSCREEN;
        CashWithdrawalScreen.SetActive(true);
    }

    /// <summary>
    /// The text is refreshed before the screen is shown, so it reflects any withdrawal, deposit,
    /// job pay or loan made earlier.
    /// </summary>
    public void OnClickBalanceInquiryButton()
    {
        ATMMainScreen.SetActive(false);
        currentATMState = ATMState.BALANCEINQUIRYSCREEN;
        UpdateBalanceInquiryText();
        BalanceInquiryScreen.SetActive(true);
    }

    public void UpdateBalanceInquiryText()
    {
        BalanceInquiryText.text = AccountBalance.ToString();
    }

    /// <summary>
    /// Only the balance, insufficient-cash and collect-cash screens move on, each to the
    /// another-transaction prompt. In any other state the click does nothing.
    /// </summary>
    public void OnClickOkButton()
    {
        switch (currentATMState)
        {
            case ATMState.BALANCEINQUIRYSCREEN:
                BalanceInquiryScreen.SetActive(false);
                currentATMState = ATMState.ANOTHERTRANSACTIONSCREEN;
                AnotherTransactionScreen.SetActive(true);
                break;

            case ATMState.INSUFFICIENTCASHSCREEN:
                InsufficientCashScreen.SetActive(false);
                currentATMState = ATMState.ANOTHERTRANSACTIONSCREEN;
                AnotherTransactionScreen.SetActive(true);
                break;

            case ATMState.COLLECTCASHSCREEN:
                CollectCashScreen.SetActive(false);
                currentATMState = ATMState.ANOTHERTRANSACTIONSCREEN;
                AnotherTransactionScreen.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Returns to the main menu; the state becomes MAINSCREEN, so Back would now leave the ATM.
    /// </summary>
    public void OnClickAnotherTransactionYesButton()
    {
        AnotherTransactionScreen.SetActive(false);
        currentATMState = ATMState.MAINSCREEN;
        ATMMainScreen.SetActive(true);
    }

    /// <summary>
    /// Leaves the ATM through RePositionPlayer. During the cash-withdrawal task this also completes
    /// the activity.
    /// </summary>
    public void OnClickAnotherTransactionNoButton()
    {
        AnotherTransactionScreen.SetActive(false);
        RePositionPlayer();

        ATMGuide.SetActive(false);

        ATMImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Picks the amount by matching the button's label exactly: "1000 $", "2000 $", "5000 $" or
    /// "10000 $". Any other text changes nothing except the cash refresh at the end. A withdrawal
    /// happens only if AccountBalance covers it, so the balance cannot go negative here. Example:
    /// from 7500, choosing 5000 leaves a balance of 2500 and cash of 8000; choosing 5000 again
    /// shows the insufficient-cash screen and changes nothing.
    /// </summary>
    public void OnClickAmountButton(Text amount)
    {
        switch (amount.text)
        {
            case "1000 $":
                if ((AccountBalance >= 1000))
                {
                    AccountBalance -= 1000;
                    CashOnHand += 1000;
                    CashWithdrawalScreen.SetActive(false);
                    currentATMState = ATMState.COLLECTCASHSCREEN;
                    CollectCashScreen.SetActive(true);
                }
                else
                {
                    CashWithdrawalScreen.SetActive(false);
                    currentATMState = ATMState.INSUFFICIENTCASHSCREEN;
                    InsufficientCashScreen.SetActive(true);
                }
                break;

            case "2000 $":
                if ((AccountBalance >= 2000))
                {
                    AccountBalance -= 2000;
                    CashOnHand += 2000;
                    CashWithdrawalScreen.SetActive(false);
                    currentATMState = ATMState.COLLECTCASHSCREEN;
                    CollectCashScreen.SetActive(true);
                }
                else
                {
                    CashWithdrawalScreen.SetActive(false);
                    currentATMState = ATMState.INSUFFICIENTCASHSCREEN;
                    InsufficientCashScreen.SetActive(true);
                }
                break;

            case "5000 $":
                if ((AccountBalance >= 5000))
                {
                    AccountBalance -= 5000;
                    CashOnHand += 5000;
                    CashWithdrawalScreen.SetActive(false);
                    currentATMState = ATMState.COLLECTCASHSCREEN;
                    CollectCashScreen.SetActive(true);
                }
                else
                {
                    CashWithdrawalScreen.SetActive(false);
                    currentATMState = ATMState.INSUFFICIENTCASHSCREEN;
                    InsufficientCashScreen.SetActive(true);
                }
                break;

            case "10000 $":
                if ((AccountBalance >= 10000))
                {
                    AccountBalance -= 10000;
                    CashOnHand += 10000;
                    CashWithdrawalScreen.SetActive(false);
                    currentATMState = ATMState.COLLECTCASHSCREEN;
                    CollectCashScreen.SetActive(true);
                }
                else
                {
                    CashWithdrawalScreen.SetActive(false);
                    currentATMState = ATMState.INSUFFICIENTCASHSCREEN;
                    InsufficientCashScreen.SetActive(true);
                }
                break;
        }

        // Runs after every amount click, including failed ones.
        UpdateCashOnHand();
    }

    /// <summary>
    /// Back from the main menu leaves the ATM in the same way as the No button. Back from the
    /// amount screen returns to the main menu. Other states ignore Back.
    /// </summary>
    public void OnClickATMBackButton()
    {
        switch (currentATMState)
        {
            case ATMState.MAINSCREEN:
                ATMMainScreen.SetActive(false);
                ATMGuide.SetActive(false);
                RePositionPlayer();
                ATMImage.gameObject.SetActive(false);
                break;

            case ATMState.CASHWITHDRAWALSCREEN:
                CashWithdrawalScreen.SetActive(false);
                currentATMState = ATMState.MAINSCREEN;
                ATMMainScreen.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Common exit for the ATM, deposit, job and loan activities. It reopens the secretary trigger,
    /// moves the player to the spawn point and restores player control.
    /// </summary>
    void RePositionPlayer()
    {
        IsTriggered = false;
        SecratoryTrigger.SetActive(true);
        player.transform.position = PlayerSpawnPosition.transform.position;
        PlayerController.SetActive(true);

        // In the cash-withdrawal task it opens the exit and stores the completion message and the
        // 1200 reward in Constants. It then deactivates this component's GameObject; in Unity that
        // also stops its coroutines, so this must stay the last step.
        if (Constants.isTaskAssigned && Constants.currentTask== TaskName.Office_CashWithdrawal)
        {
            ExitTrigger.SetActive(true);
            Constants.showLevelCompleteOnSceneChange = false;
            Constants.msgLevelComplete = "Activity Completed..";
            Constants.rewardLevelComplete = 1200;
            this.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Swaps WalkingGirl back for the secretary and closes the deposit trigger so the activity
    /// cannot be re-entered. It then replaces the player with PlayerForDeposit under its own
    /// camera, and the conversation begins after the fade.
    /// </summary>
    public void StartDepositActivity()
    {
        WalkingGirl.SetActive(false);
        BankSecratory.SetActive(true);
        DepositTrigger.SetActive(false);
        PlayerController.SetActive(false);
        DepositGuide.SetActive(false);
        player.SetActive(false);
        PlayerForDeposit.SetActive(true);
        DepositCamera.gameObject.SetActive(true);
        StartCoroutine(StartDepositConvo());

    }

    /// <summary>
    /// Starts the fade, then waits 3 seconds before the first line appears.
    /// </summary>
    IEnumerator StartDepositConvo()
    {
        FadeInFadeOut.instance.FadeIn();

        yield return new WaitForSeconds(3);

        StartDepositCashDialogue();
    }

    public void StartDepositCashDialogue()
    {
        PlayerForDepositAnimator.SetBool("StartTalking", true);

        PlayerDialogueOn.gameObject.SetActive(true);
        CustomerDialogueOf.gameObject.SetActive(true);

        DialogueOverlay.gameObject.SetActive(true);
        DepositNextButton.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);

        DialogueText.text = ConstantTexts.DepositCashDialogues[CurrentDialogue];

        CurrentDialogue++;
    }

    public void OnClickDepositCashDialogueNextButton()
    {
        SoundManager.Instance.PlayTickSound();

        if (CurrentDialogue < 5)
        {
            
                if (CurrentDialogue % 2 == 0)
                {
                if (CurrentDialogue == 2)
                {
                    SoundManager.Instance.Play1ShotPickAThing();
                    DepositCash.SetActive(true);
                }
                PlayerDialogueOff.gameObject.SetActive(false);
                CustomerDialogueOn.gameObject.SetActive(false);
                PlayerForDepositAnimator.SetBool("StartTalking", true);
                DepositEmployeeAnimator.SetBool("StartTalking", false);

                PlayerDialogueOn.gameObject.SetActive(true);
                CustomerDialogueOf.gameObject.SetActive(true);

                DialogueText.text = ConstantTexts.DepositCashDialogues[CurrentDialogue];

                CurrentDialogue++;

                // After the last line, Next is hidden and WaitforDeposit makes the closing call 2
                // seconds later.
                if (CurrentDialogue == 5)
                    {
                    DepositNextButton.gameObject.SetActive(false);

                    StartCoroutine(WaitforDeposit());
                    }
                }
                else
                {
                    PlayerForDepositAnimator.SetBool("StartTalking", false);
                    DepositEmployeeAnimator.SetBool("StartTalking", true);

                    PlayerDialogueOff.gameObject.SetActive(true);
                    CustomerDialogueOn.gameObject.SetActive(true);

                    PlayerDialogueOn.gameObject.SetActive(false);
                    CustomerDialogueOf.gameObject.SetActive(false);

                    DialogueText.text = ConstantTexts.DepositCashDialogues[CurrentDialogue];

                    CurrentDialogue++;
                }
            
        }
        else
        {
            // Closing branch: it resets the counter, swaps PlayerForDeposit back for the player,
            // hides the deposit camera and cash, and ends through RePositionPlayer.
            PlayerForDepositAnimator.SetBool("StartTalking", false);
            DepositEmployeeAnimator.SetBool("StartTalking", false);

            PlayerDialogueOn.gameObject.SetActive(false);
            CustomerDialogueOf.gameObject.SetActive(false);

            DialogueOverlay.gameObject.SetActive(false);
            DepositNextButton.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);

            CurrentDialogue = 0;
            PlayerForDeposit.SetActive(false);
            player.SetActive(true);
            DepositCamera.gameObject.SetActive(false);
            DepositCash.SetActive(false);
            RePositionPlayer();
        }
    }

    /// <summary>
    /// Waits 2 seconds, then advances; called when the counter is 5, so it closes the deposit
    /// scene.
    /// </summary>
    IEnumerator WaitforDeposit()
    {
        yield return new WaitForSeconds(2);
        OnClickDepositCashDialogueNextButton();
    }

    /// <summary>
    /// Matches the label exactly: "1000 $", "2000 $" or "5000 $". With enough CashOnHand, the
    /// amount moves into AccountBalance, the amount buttons give way to Next and the dialogue
    /// advances one step. Without it, the whole deposit scene is torn down, OutOfCoinsPopup is
    /// shown and the player returns through RePositionPlayer. Example: with 3000 on hand, 2000
    /// leaves 1000 cash and adds 2000 to the balance, while 5000 takes the failure path.
    /// </summary>
    public void OnClickDepositAmount(Text amount)
    {
        switch (amount.text)
        {
            case "1000 $":

                if (CashOnHand >= 1000)
                {
                    CashOnHand -= 1000;
                    AccountBalance += 1000;
                    DepositNextButton.gameObject.SetActive(true);
                    DepositAmount1.gameObject.SetActive(false);
                    DepositAmount2.gameObject.SetActive(false);
                    DepositAmount3.gameObject.SetActive(false);
                    OnClickDepositCashDialogueNextButton();
                }

                else
                {
                    DepositCash.SetActive(false);
                    CurrentDialogue = 0;
                    DepositAmount1.gameObject.SetActive(false);
                    DepositAmount2.gameObject.SetActive(false);
                    DepositAmount3.gameObject.SetActive(false);
                    DialogueText.gameObject.SetActive(false);
                    DialogueOverlay.gameObject.SetActive(false);
                    PlayerDialogueOn.gameObject.SetActive(false);
                    CustomerDialogueOf.gameObject.SetActive(false);

                    OutOfCoinsPopup.SetActive(true);

                    PlayerForDeposit.SetActive(false);
                    player.SetActive(true);
                    DepositCamera.gameObject.SetActive(false);
                    RePositionPlayer();
                }
                break;

            case "2000 $":
                if (CashOnHand >= 2000)
                {
                    CashOnHand -= 2000;
                    AccountBalance += 2000;
                    DepositNextButton.gameObject.SetActive(true);
                    DepositAmount1.gameObject.SetActive(false);
                    DepositAmount2.gameObject.SetActive(false);
                    DepositAmount3.gameObject.SetActive(false);
                    OnClickDepositCashDialogueNextButton();
                }

                else
                {
                    DepositCash.SetActive(false);
                    CurrentDialogue = 0;

                    DepositAmount1.gameObject.SetActive(false);
                    DepositAmount2.gameObject.SetActive(false);
                    DepositAmount3.gameObject.SetActive(false);
                    DialogueText.gameObject.SetActive(false);
                    DialogueOverlay.gameObject.SetActive(false);
                    PlayerDialogueOn.gameObject.SetActive(false);
                    CustomerDialogueOf.gameObject.SetActive(false);

                    OutOfCoinsPopup.SetActive(true);

                    PlayerForDeposit.SetActive(false);
                    player.SetActive(true);
                    DepositCamera.gameObject.SetActive(false);
                    RePositionPlayer();
                }
                break;

            case "5000 $":

                if (CashOnHand >= 5000)
                {
                    CashOnHand -= 5000;
                    AccountBalance += 5000;
                    DepositNextButton.gameObject.SetActive(true);
                    DepositAmount1.gameObject.SetActive(false);
                    DepositAmount2.gameObject.SetActive(false);
                    DepositAmount3.gameObject.SetActive(false);
                    OnClickDepositCashDialogueNextButton();
                }

                else
                {
                    DepositCash.SetActive(false);
                    CurrentDialogue = 0;

                    DepositAmount1.gameObject.SetActive(false);
                    DepositAmount2.gameObject.SetActive(false);
                    DepositAmount3.gameObject.SetActive(false);
                    DialogueText.gameObject.SetActive(false);
                    DialogueOverlay.gameObject.SetActive(false);
                    PlayerDialogueOn.gameObject.SetActive(false);
                    CustomerDialogueOf.gameObject.SetActive(false);

                    OutOfCoinsPopup.SetActive(true);

                    PlayerForDeposit.SetActive(false);
                    player.SetActive(true);
                    DepositCamera.gameObject.SetActive(false);
                    RePositionPlayer();
                }

                break;
        }

        UpdateCashOnHand();
    }

    /// <summary>
    /// random.Next(1, 3) excludes its upper bound, so randomJob is 1 or 2, and this picks
    /// JobDialogues or JobDialogues1 for the whole job.
    /// </summary>
    public void StartBankJob()
    {
        randomJob = random.Next(1, 3);

        PlayerController.SetActive(false);
        JobGuide.SetActive(false);

        JobCamera.gameObject.SetActive(true);
        Customer1.SetActive(true);
        Customer2.SetActive(true);
        PlayerOnJob.SetActive(true);
        player.SetActive(false);
        StartCoroutine(StartJobConvo());
    }

    /// <summary>
    /// Starts the fade and waits 3 seconds before the first job line.
    /// </summary>
    IEnumerator StartJobConvo()
    {
        FadeInFadeOut.instance.FadeIn();
        yield return new WaitForSeconds(3);

        StartJobDialogues();
    }

    public void StartJobDialogues()
    {
        PlayerOnJobAnimator.SetBool("StartTalking", true);

        PlayerDialogueOn.gameObject.SetActive(true);
        CustomerDialogueOf.gameObject.SetActive(true);

        DialogueOverlay.gameObject.SetActive(true);
        JobDialogueNextButton.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);

        if (randomJob == 1)
        {
            DialogueText.text = dialogues.JobDialogues[CurrentDialogue];
        }
        else if (randomJob == 2)
        {
            DialogueText.text = dialogues.JobDialogues1[CurrentDialogue];
        }
        
        CurrentDialogue++;
    }

    public void OnClickJobDialogueNextButton()
    {
        if (CurrentDialogue < 6)
        {
            if (CurrentDialogue % 2 == 0)
            {
                if (CurrentDialogue == 4 && randomJob == 1)
                {
                    JobCash.SetActive(true);
                }

                PlayerOnJobAnimator.SetBool("StartTalking", true);
                CustomerAnimator.SetBool("StartTalking", false);

                PlayerDialogueOff.gameObject.SetActive(false);
                CustomerDialogueOn.gameObject.SetActive(false);

                PlayerDialogueOn.gameObject.SetActive(true);
                CustomerDialogueOf.gameObject.SetActive(true);

                if (randomJob == 1)
                {
                    DialogueText.text = dialogues.JobDialogues[CurrentDialogue];
                }
                else if (randomJob == 2)
                {
                    DialogueText.text = dialogues.JobDialogues1[CurrentDialogue];
                }
                CurrentDialogue++;
            }

            else
            {

                CustomerAnimator.SetBool("StartTalking", true);
                PlayerOnJobAnimator.SetBool("StartTalking", false);

                PlayerDialogueOff.gameObject.SetActive(true);
                CustomerDialogueOn.gameObject.SetActive(true);

                PlayerDialogueOn.gameObject.SetActive(false);
                CustomerDialogueOf.gameObject.SetActive(false);

                if (randomJob == 1)
                {
                    DialogueText.text = dialogues.JobDialogues[CurrentDialogue];
                }
                else if (randomJob == 2)
                {
                    DialogueText.text = dialogues.JobDialogues1[CurrentDialogue];
                }
                CurrentDialogue++;
            }

        }
        else
        {

            // Closing branch: it hides the job cast and camera, resets the counter and pays 100
            // into AccountBalance rather than CashOnHand. CashText is therefore unchanged, and the
            // pay shows only in a later balance inquiry.
            CustomerAnimator.SetBool("StartTalking", false);
            PlayerOnJobAnimator.SetBool("StartTalking", false);

            PlayerDialogueOff.gameObject.SetActive(false);
            CustomerDialogueOn.gameObject.SetActive(false);

            DialogueOverlay.gameObject.SetActive(false);
            JobDialogueNextButton.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);

            CurrentDialogue = 0;
            JobCash.SetActive(false);
            JobCamera.gameObject.SetActive(false);
            Customer1.SetActive(false);
            Customer2.SetActive(false);
            PlayerOnJob.SetActive(false);
            AccountBalance += 100;
            player.SetActive(true);
            RePositionPlayer();
        }
    }

    /// <summary>
    /// Replaces the player with PlayerForLoan and shows the loan employee under the loan camera,
    /// then starts the conversation after the fade.
    /// </summary>
    public void StartLoanActivity()
    {
        PlayerController.SetActive(false);
        LoanGuide.SetActive(false);
        player.SetActive(false);
        PlayerForLoan.SetActive(true);
        LoanEmployee.SetActive(true);
        LoanCamera.gameObject.SetActive(true);

        StartCoroutine(StartLoanConvo());

    }

    /// <summary>
    /// Starts the fade and waits 3 seconds before the first loan line.
    /// </summary>
    IEnumerator StartLoanConvo()
    {
        FadeInFadeOut.instance.FadeIn();

        yield return new WaitForSeconds(3);

        StartLoanDialogues();
    }

    public void StartLoanDialogues()
    {
        PlayerForLoanAnimator.SetBool("StartTalking", true);

        PlayerDialogueOn.gameObject.SetActive(true);
        LoanEmpDialogueOf.gameObject.SetActive(true);

        DialogueOverlay.gameObject.SetActive(true);
        LoanDialogueNextButton.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);

        DialogueText.text = dialogues.LoanDialogues[CurrentDialogue];

        CurrentDialogue++;
    }

    public void OnClickLoanDialogueNextButton()
    {
        if (CurrentDialogue < 5)
        {
            if (CurrentDialogue % 2 == 0)
            {
                if (CurrentDialogue == 2)
                {
                    LoanDialogueNextButton.gameObject.SetActive(false);

                    LoanAmount1.gameObject.SetActive(true);
                    LoanAmount2.gameObject.SetActive(true);
                    LoanAmount3.gameObject.SetActive(true);
                }

                PlayerDialogueOff.gameObject.SetActive(false);
                LoanEmpDialogueOn.gameObject.SetActive(false);
                LoanEmployeeAnimator.SetBool("StartTalking", false);
                PlayerForLoanAnimator.SetBool("StartTalking", true);


                PlayerDialogueOn.gameObject.SetActive(true);
                LoanEmpDialogueOf.gameObject.SetActive(true);

                DialogueText.text = dialogues.LoanDialogues[CurrentDialogue];

                CurrentDialogue++;
                
            }

            else
            {
                PlayerForLoanAnimator.SetBool("StartTalking", false);
                LoanEmployeeAnimator.SetBool("StartTalking", true);

                PlayerDialogueOff.gameObject.SetActive(true);
                LoanEmpDialogueOn.gameObject.SetActive(true);

                PlayerDialogueOn.gameObject.SetActive(false);
                LoanEmpDialogueOf.gameObject.SetActive(false);

                DialogueText.text = dialogues.LoanDialogues[CurrentDialogue];

                CurrentDialogue++;
            }

        }
        else
        {
            PlayerForLoanAnimator.SetBool("StartTalking", false);

            PlayerForLoanAnimator.SetBool("StartTalking", false);

            PlayerDialogueOn.gameObject.SetActive(false);
            LoanEmpDialogueOf.gameObject.SetActive(false);

            DialogueOverlay.gameObject.SetActive(false);
            LoanDialogueNextButton.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);

            // Resets the counter and hands control back through RePositionPlayer.
            CurrentDialogue = 0;
            LoanCamera.gameObject.SetActive(false);
            PlayerForLoan.SetActive(false);
            player.SetActive(true);
            RePositionPlayer();
        }
    }

    public void OnClickLoanAmount(Text amount)
    {
        switch (amount.text)
        {
            case "100 $":
                AccountBalance += 100;
                LoanDialogueNextButton.gameObject.SetActive(true);

                LoanAmount1.gameObject.SetActive(false);
                LoanAmount2.gameObject.SetActive(false);
                LoanAmount3.gameObject.SetActive(false);

                OnClickLoanDialogueNextButton();
                break;

            case "200 $":
                AccountBalance += 200;
                LoanDialogueNextButton.gameObject.SetActive(true);

                LoanAmount1.gameObject.SetActive(false);
                LoanAmount2.gameObject.SetActive(false);
                LoanAmount3.gameObject.SetActive(false);

                OnClickLoanDialogueNextButton();
                break;

            case "500 $":
                AccountBalance += 500;
                LoanDialogueNextButton.gameObject.SetActive(true);

                LoanAmount1.gameObject.SetActive(false);
                LoanAmount2.gameObject.SetActive(false);
                LoanAmount3.gameObject.SetActive(false);

                OnClickLoanDialogueNextButton();
                break;
        }
    }

    /// <summary>
    /// Writes CashOnHand with a "$ " prefix, so 4000 is shown as "$ 4000".
    /// </summary>
    public void UpdateCashOnHand()
    {
        CashText.text = "$ " + CashOnHand;
    }
}
