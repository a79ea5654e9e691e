// Indoor tasks, part 1: the task framework in the city, the house, the office and the bank, driven as the player would.
using System.Linq;
using Map;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelviRa;
using Xunit;
using State = GameManager.GameState;

/// <summary>
/// Tests that start in the menu scene and then drive the city, house, office and bank the way the
/// player does. They wait on the host clock for timings and check GameManager's state, the
/// Constants task fields and the UserPrefs counters.
/// </summary>
public class IndoorTasksTests : GameTest
{
    /// <summary>
    /// Every test here begins in the loaded MenusScene, two host steps after the load. Each test
    /// then loads the scene it needs from there.
    /// </summary>
    public IndoorTasksTests()
    {
        // With arrivalShown true, City stays in the city. The arrival test sets it back to false,
        // and its City call then ends in the House scene after 15 more seconds.
        UserPrefs.arrivalShown = true;
        UserPrefs.isRatesUS = true; // no rate-us page before the level-complete one
        Scenes.Register();
        SceneManager.LoadScene("MenusScene");
        Host.Step(2);
    }

    /// <summary>
    /// Looked up by tag on each call, so it always gives the player of the scene that is active
    /// now. If no object carries the Player tag, GetComponent runs on null and throws.
    /// </summary>
    static Collider Player { get { return GameObject.FindWithTag("Player").GetComponent<Collider>(); } }

    /// <summary>
    /// The trigger handler gets the player's collider directly, so it runs at once and needs no
    /// physics step or movement. Each "walk" in these tests is just this message.
    /// </summary>
    static void Walk(GameObject spot)
    {
        spot.SendMessage("OnTriggerEnter", Player);
    }

    // As the house's or the office's HUD gives a task.
    static void Task(TaskName task, float seconds)
    {
        Constants.currentTask = task;
        Constants.isTaskAssigned = true;
        // The deadline is absolute game time. Since each test starts with time at zero, Task(…,
        // 600) before City gives a deadline of 600. After City's 4 seconds, 596 seconds are left,
        // which the timer shows as 9:56.
        Constants.endTimeForActiveTask = Time.time + seconds;
        GTTSceneManager.instance.ActivityStart();
    }

    /// <summary>
    /// A task set with Task beforehand is already in place when the city scene starts. That is how
    /// the first test finds only the bank door open.
    /// </summary>
    static void City()
    {
        SceneManager.LoadScene("WelviRa 1");
        Host.Run(4); // past the first mission's opening cut scene
    }

    // Through a city door: its popup's enter button loads the building.
    static void Enter(string door)
    {
        Walk(GameObject.Find(door));
        ManagerOperations.instance.HUD.StartActivity();
        // Three seconds cover the fade and the building's load. The bank test checks the active
        // scene name after the same wait.
        Host.Run(3);
    }

    static State GameState { get { return GameManager.Instance.GetCurrentGameState(); } }
    /// <summary>
    /// Reads the first GTT_TimeHandler found, shown in the m:ss form that the timer assertions
    /// match.
    /// </summary>
    static string TimerText { get { return Object.FindObjectOfType<GTT_TimeHandler>().timeText.text; } }

    [Fact]
    public void TaskOpensItsDoorOnTheMapAndItsRewardCompletesIt()
    {
        // A cash-withdrawal task with 600 seconds, so the timer reads 9:5x once City has run its 4
        // seconds.
        Task(TaskName.Office_CashWithdrawal, 600);
        City();
        GameObject bank = GameObject.Find("BankTrigger");
        Assert.NotNull(bank);
        // The office door is absent while this task is assigned, and the map signal points at the
        // bank.
        Assert.Null(GameObject.Find("OfficeTrigger"));
        Assert.Same(bank.transform, MapSignalManager.instance.target);
        Assert.True(GTT_TriggerManager.instance.activityDepositCash.activeSelf);
        Assert.Matches(@"^9:5\d$", TimerText);

        Walk(bank);
        Assert.Equal("Enter Bank", ManagerOperations.instance.HUD.activityText.text);
        ManagerOperations.instance.HUD.StartActivity();
        Host.Run(3);
        Assert.Equal("Bank", SceneManager.GetActiveScene().name);

        GTTInfoHandler top = GTTInfoManager.instance.topInfo;
        // The top info shows its text first. After 10.5 seconds the text is hidden and only the
        // info button stays, until DeactivateInfo hides that too.
        GTTInfoManager.instance.ActivateInfo(InfoState.Top, "Take the cash to the counter.");
        Assert.True(top.textWrapper.activeSelf);
        Assert.Equal("Take the cash to the counter.", top.textForInfo.text);
        Host.Run(10.5f);
        Assert.False(top.textWrapper.activeSelf);
        Assert.True(top.infoButton.gameObject.activeSelf);
        GTTInfoManager.instance.DeactivateInfo();
        Assert.False(top.infoButton.gameObject.activeSelf);

        // Setting the level reward alone is enough here. Two steps later the level is complete and
        // the task fields are cleared back to none.
        Constants.rewardLevelComplete = 1200;
        Host.Step(2);
        Assert.Equal(State.LEVELCOMPLETE, GameState);
        Assert.False(Constants.isTaskAssigned);
        Assert.Equal(TaskName.none, Constants.currentTask);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PassedDeadlineFailsTheTaskWithCrashed()
    {
        // The deadline is 6 seconds. City runs 4 and the wait adds 2.5, so time reaches 6.5, past
        // the deadline. The state becomes CRASHED and the task is cleared.
        Task(TaskName.Home_WifeToDanceClub, 6);
        City();
        Host.Run(2.5f);
        Assert.Equal(State.CRASHED, GameState);
        Assert.False(Constants.isTaskAssigned);
        Assert.Equal(TaskName.none, Constants.currentTask);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ActivityPopupOpensEachShop()
    {
        City();
        ManagerOperations ops = ManagerOperations.instance;
        // Each entry pairs a city door with the panel its popup opens and the method that closes
        // it again.
        var shops = new (string door, GameObject panel, System.Action leave)[] {
            ("HospitalTrigger", ops.hospitalManager.HospitalPanel, ops.hospitalManager.LeaveHospital),
            ("BarberTrigger", ops.barberShopManager.barberShopPanel, ops.barberShopManager.LeaveBarberShop),
            ("WeaponShopTrigger", ops.WeaponShopManager.gameObject, ops.WeaponShopManager.LeaveWeaponsShop) };
        foreach (var shop in shops)
        {
            Walk(GameObject.Find(shop.door));
            Assert.True(ops.HUD.activityPopup.activeSelf);
            ops.HUD.StartActivity();
            // The shop opens as a panel over the city and hides the HUD. The scene stays WelviRa
            // 1, as the check after the loop shows.
            Host.Run(3);
            Assert.True(shop.panel.activeSelf);
            Assert.False(ops.HUD.hudPanel.activeSelf);
            shop.leave();
            Assert.False(shop.panel.activeSelf);
            Assert.True(ops.HUD.hudPanel.activeSelf);
        }
        Assert.Equal("WelviRa 1", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void FadesDuringAnActivityComeBackAndStartTimeAgain()
    {
        City();
        FadeInFadeOut fade = FadeInFadeOut.instance;
        UserPrefs.isActivity = true; // as a shop's panel sets it
        // With isActivity set, the combined fade runs to the end with time at scale 1 and clears
        // the flag.
        fade.FadeOutFadeIn();
        Host.Run(3);
        Assert.Equal(1, Time.timeScale);
        Assert.False(UserPrefs.isActivity);

        UserPrefs.isActivity = true;
        // FadeOut alone leaves time stopped at scale 0. It only starts again after FadeIn, which
        // also ends with the fade image's alpha at 0.
        fade.FadeOut();
        Host.Run(1.5f);
        Assert.Equal(0, Time.timeScale);
        fade.FadeIn();
        Host.Run(1.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, fade.GetComponent<Image>().color.a);
    }

    [Fact]
    public void ArrivalGoesHomeWhereTheWifeGivesTheFirstTask()
    {
        UserPrefs.arrivalShown = false;
        City();
        // City's 4 seconds plus 15 more take the arrival sequence into the House scene. The wife
        // guide is shown there and the exit is still shut.
        Host.Run(15);
        Assert.Equal("House", SceneManager.GetActiveScene().name);
        var hud = Object.FindObjectOfType<HouseHudScript>();
        Assert.True(hud.WifeGuide.activeSelf);
        Assert.False(hud.ExitTrigger.activeSelf);

        Walk(hud.housetriggerhandler.WifeTriggers[0]);
        Host.Run(2.5f);
        Assert.Equal(ConstantTexts.Home_TaskAssign[0], hud.DialogueText.text);
        // The first task comes with no reject button, so it cannot be refused.
        Assert.False(hud.RejectButton.gameObject.activeSelf);
        hud.OnClickDialogueNextButton();
        Host.Run(5);
        // Accepting starts Home_WifeToWork and marks the arrival as shown. It moves RoundRobin to
        // 1, opens the exit, puts the player at the second spawn and shows the first hint.
        Assert.Equal(TaskName.Home_WifeToWork, Constants.currentTask);
        Assert.True(UserPrefs.arrivalShown);
        Assert.Equal(1, UserPrefs.RoundRobin);
        Assert.True(hud.ExitTrigger.activeSelf);
        Assert.True(hud.FollowingWife.activeSelf);
        Assert.Equal(hud.PlayerSpawnPosition2.transform.position, hud.Player.transform.position);
        Assert.Matches(@"^4:5\d$", TimerText);
        Assert.Equal(ConstantTexts.Home_Hints_OnTaskAssign[0], GTTInfoManager.instance.topInfo.textForInfo.text);

        GTTSceneManager.instance.ChangeScene(SceneName.main); // out through the house's door
        Host.Run(3);
        // Back in the city, walking to the wife's work spot completes the level two steps later.
        Walk(GameObject.Find("WifeWorkTrigger"));
        Host.Step(2);
        Assert.Equal(State.LEVELCOMPLETE, GameState);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WifeOffersTheNextTaskInTurnAndARefusalEndsTheTalk()
    {
        // With RoundRobin at 1, the wife offers the task at index 1 of the assign texts, even at
        // trigger 1.
        UserPrefs.RoundRobin = 1;
        SceneManager.LoadScene("House");
        Host.Step(2);
        var hud = Object.FindObjectOfType<HouseHudScript>();
        HouseTriggerHandler spots = hud.housetriggerhandler;
        Walk(spots.WifeTriggers[1]);
        Host.Run(2.5f);
        Assert.Equal(ConstantTexts.Home_TaskAssign[1], hud.DialogueText.text);
        // Refusing shows the matching reply. Five seconds later the talk closes with no task, yet
        // RoundRobin still moves on to 2 and the kids-to-school spot opens.
        hud.OnClickWifeRejectButton();
        Assert.Equal(ConstantTexts.Home_PlayerRejectReply[1], hud.DialogueText.text);
        Host.Run(5);
        Assert.False(Constants.isTaskAssigned);
        Assert.False(hud.DialogueOverlay.gameObject.activeSelf);
        Assert.Equal(2, UserPrefs.RoundRobin);
        Assert.True(spots.KidsToSchool.activeSelf);

        Walk(spots.WifeTriggers[2]);
        Host.Run(2.5f);
        // The kids-to-school offer is spoken in the daughter's dialogue, not the wife's.
        Assert.True(hud.DaughterDialogueOn.gameObject.activeSelf);
        hud.OnClickDialogueNextButton();
        Host.Run(5);
        Assert.Equal(TaskName.Home_KidsToSchool, Constants.currentTask);
        Assert.True(hud.FollowingBoy.activeSelf && hud.FollowingDaughter.activeSelf && hud.SchoolBags.All(b => b.activeSelf));
        // The turn goes on to the groceries and the family lunch before it starts over.
        Assert.Equal(3, UserPrefs.RoundRobin);
        Assert.True(spots.GroceryStore.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void NewHireTakesTheJobAndRunsThePrinterErrand()
    {
        City();
        Enter("OfficeTrigger");
        var hud = Object.FindObjectOfType<OfficePopup>().HUD;
        // A player who is not yet employed sees the office HUD hidden until the first-time popup's
        // continue button is pressed. That press sets isEmployed.
        Assert.False(hud.gameObject.activeSelf);
        hud.OnClickContinueButton();
        Assert.True(UserPrefs.isEmployed);
        Assert.True(hud.gameObject.activeSelf);
        Assert.False(hud.FirstTimePopup.activeSelf);

        Walk(hud.activitymanager.BossTriggers[0]);
        Host.Run(2.5f);
        // The first click of the boss dialogue shows the task text, and the second accepts it as
        // Office_Printer.
        hud.OnClickBossDialogueNextButton();
        Assert.Equal(ConstantTexts.Office_TaskAssign[0], hud.DialogueText.text);
        hud.OnClickBossDialogueNextButton();
        Host.Run(5);
        Assert.Equal(TaskName.Office_Printer, Constants.currentTask);

        Walk(hud.PrinterTrigger);
        // Walking to the printer starts Step1. After the next button and the cartridge, the state
        // is Step2. Back at the printer it is Step3, and the boss spot then completes the level
        // with OfficeRoundRobin at 1.
        Assert.Equal(OfficeHUDScript.PrinterActivityState.Step1, hud.state);
        hud.OnClickPrinterActivityNextButton();
        Walk(hud.CartridgeTrigger);
        Host.Run(3.5f);
        Assert.Equal(OfficeHUDScript.PrinterActivityState.Step2, hud.state);
        Walk(hud.PrinterTrigger);
        Host.Run(3.5f);
        Assert.Equal(OfficeHUDScript.PrinterActivityState.Step3, hud.state);
        hud.OnClickPrinterActivityNextButton();
        Walk(hud.NearBossTrigger);
        Host.Run(3.5f);
        Assert.Equal(State.LEVELCOMPLETE, GameState);
        Assert.Equal(1, UserPrefs.OfficeRoundRobin);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ClientFetchedByCarIsHandedToTheBoss()
    {
        // Already employed, so the first-time popup is skipped. With OfficeRoundRobin at 1, boss
        // trigger 2 hands out the client pickup, and accepting moves the counter to 2.
        UserPrefs.isEmployed = true;
        UserPrefs.OfficeRoundRobin = 1;
        City();
        Enter("OfficeTrigger");
        var hud = Object.FindObjectOfType<OfficeHUDScript>();
        Walk(hud.activitymanager.BossTriggers[2]);
        Host.Run(2.5f);
        hud.OnClickBossDialogueNextButton();
        hud.OnClickBossDialogueNextButton();
        Host.Run(5);
        Assert.Equal(TaskName.Office_ClientPickUp, Constants.currentTask);
        Assert.Equal(2, UserPrefs.OfficeRoundRobin);

        GTTSceneManager.instance.ChangeScene(SceneName.main); // out through the office's door
        Host.Run(3);
        var ops = ManagerOperations.instance;
        GameObject car = GameObject.Find("PlayerCar");
        car.transform.SetParent(new GameObject("ParkedCars").transform); // the car kept under a parent of its own
        // The driver door's trigger goes to the player object, not the car. The sit button then
        // seats the player.
        ops.player.SendMessage("OnTriggerEnter", car.transform.Find("DriverDoor").GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        Host.Run(2);
        GameObject home = GameObject.Find("ClientApartmentTrigger");
        Assert.Same(home.transform, MapSignalManager.instance.target);
        Walk(home);
        // At the client's apartment, 6.5 seconds later the client rides along, the car's rigidbody
        // is no longer kinematic and the map points back at the office.
        Host.Run(6.5f);
        Assert.True(GTT_TriggerManager.instance.client.activeSelf);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(GameObject.Find("OfficeTrigger").transform, MapSignalManager.instance.target);

        Enter("OfficeTrigger");
        hud = Object.FindObjectOfType<OfficeHUDScript>();
        // Back in the office, the picked-up client is shown. Handing the client to the boss
        // completes the level after 7.5 seconds.
        Assert.True(hud.PickedUpClient.activeSelf);
        Walk(hud.ClientToBossTrigger);
        Host.Run(7.5f);
        Assert.Equal(State.LEVELCOMPLETE, GameState);
        Host.Run(2.5f); // after the cut scene the player comes back at the office's spawn
        Assert.True(hud.Player.activeSelf);
        Assert.Equal(hud.PlayerSpawnPosition.transform.position, hud.Player.transform.position);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void KidsDrivenToSchoolSeeItsCutSceneAndTheCarRollsAgain()
    {
        Task(TaskName.Home_KidsToSchool, 600);
        City();
        var school = GameObject.Find("SchoolTrigger").GetComponent<TaskComplete>();
        // The school's TaskComplete gets an inactive empty object as its cut scene, so the
        // completion path has an object to show.
        school.activityCompleteCutScene = new GameObject("SchoolCutScene");
        school.activityCompleteCutScene.SetActive(false);
        var ops = ManagerOperations.instance;
        GameObject car = GameObject.Find("PlayerCar");
        ops.player.SendMessage("OnTriggerEnter", car.transform.Find("DriverDoor").GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        Host.Run(2);
        Walk(school.gameObject);
        Host.Run(6.5f);
        Assert.Equal(State.LEVELCOMPLETE, GameState);
        // After the completion the car's rigidbody is not kinematic, so the car can roll again.
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SecretaryLeadsToTheCounterWhereTheDepositCompletesTheTask()
    {
        Task(TaskName.Office_CashWithdrawal, 600);
        City();
        Enter("BankTrigger");
        var hud = Object.FindObjectOfType<HudScript>();
        Walk(hud.SecratoryTrigger);
        // The secretary's two lines come one per next click. The second click opens the guide to
        // the deposit counter.
        Assert.Equal(ConstantTexts.GuidingEmployee[0], hud.DialogueText.text);
        hud.OnClickDialogueNextButton();
        Assert.Equal(ConstantTexts.PlayerToGuide[0], hud.DialogueText.text);
        hud.OnClickDialogueNextButton();
        Assert.True(hud.DepositGuide.activeSelf);
        Host.Run(2.5f);

        Walk(hud.DepositTrigger);
        Host.Run(5.5f);
        Assert.Equal(ConstantTexts.DepositCashDialogues[0], hud.DialogueText.text);
        // Four clicks go through the deposit dialogues to the DepositCash object. The level
        // completes 2.5 seconds later.
        for (int i = 0; i < 4; i++) hud.OnClickDepositCashDialogueNextButton();
        Assert.True(hud.DepositCash.activeSelf);
        Host.Run(2.5f);
        Assert.Equal(State.LEVELCOMPLETE, GameState);
        Assert.Empty(Host.Exceptions);
    }

    // HudScript.Start shuts the loan desk and the ATM in both of its branches and nothing opens them: the test opens them.
    [Fact]
    public void LoanRaisesTheBalanceTheAtmShowsAndPaysFrom()
    {
        SceneManager.LoadScene("Bank");
        Host.Step(2);
        var hud = Object.FindObjectOfType<HudScript>();
        Assert.False(hud.LoanTrigger.activeSelf);
        hud.LoanTrigger.SetActive(true);
        hud.ATMTrigger.SetActive(true);
        Walk(hud.LoanTrigger);
        Host.Run(5.5f);
        Assert.Equal(hud.dialogues.LoanDialogues[0], hud.DialogueText.text);
        hud.OnClickLoanDialogueNextButton();
        hud.OnClickLoanDialogueNextButton();
        // The amount button is passed its own child Text.
        hud.OnClickLoanAmount(hud.LoanAmount3.GetComponentInChildren<Text>());
        hud.OnClickLoanDialogueNextButton();
        hud.OnClickLoanDialogueNextButton();
        // After the last loan line, the player and its controller are back and the loan camera is
        // off.
        Assert.True(hud.player.activeSelf && hud.PlayerController.activeSelf);
        Assert.False(hud.LoanCamera.gameObject.activeSelf);

        Walk(hud.ATMTrigger);
        hud.OnClickBalanceInquiryButton();
        Assert.Equal("8000", hud.BalanceInquiryText.text);
        hud.OnClickOkButton();
        hud.OnClickAnotherTransactionYesButton();
        hud.OnClickCashWithdrawalButton();
        Text[] amounts = hud.CashWithdrawalScreen.GetComponentsInChildren<Text>();
        // The amount buttons are picked by their label text. 10000 is more than the 8000 balance
        // and shows the insufficient-cash screen, while 5000 goes through.
        hud.OnClickAmountButton(amounts.Single(t => t.text == "10000 $"));
        Assert.True(hud.InsufficientCashScreen.activeSelf);
        hud.OnClickOkButton();
        hud.OnClickAnotherTransactionYesButton();
        hud.OnClickCashWithdrawalButton();
        hud.OnClickAmountButton(amounts.Single(t => t.text == "5000 $"));
        Assert.True(hud.CollectCashScreen.activeSelf);
        Assert.Equal("$ 8000", hud.CashText.text); // 3000 on hand and the 5000 drawn
        hud.OnClickOkButton();
        hud.OnClickAnotherTransactionNoButton();
        Assert.False(hud.ATMImage.gameObject.activeSelf);
        // Answering no to another transaction closes the ATM image and clears IsTriggered.
        Assert.False(hud.IsTriggered);
        Assert.Empty(Host.Exceptions);
    }
}
