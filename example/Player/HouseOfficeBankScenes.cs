// The house, office and bank scenes: what their scripts reach, art as blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The wife (the daughter for school) asks a favour in turn; accepted, it is the task and the family follows the player out.
    public static void BuildHouse()
    {
        // Every HUD element in this scene is created under the transform Indoors returns, because
        // each later call passes it as the parent; the task timer goes there first.
        Transform ui = Indoors();
        TaskTimer(ui);
        // The HUD script sits on the UI object and the trigger handler on the House root node;
        // hud.housetriggerhandler is the only link from the HUD to the handler.
        var hud = ui.gameObject.AddComponent<HouseHudScript>();
        Transform t = Node("House").transform;
        var handler = hud.housetriggerhandler = t.gameObject.AddComponent<HouseTriggerHandler>();
        hud.Player = Walker();
        // There are two spawn points, the second two units further back along z (-8 against -6).
        hud.PlayerSpawnPosition = Place("PlayerSpawn", t, new Vector3(0, 0, -6)).gameObject;
        hud.PlayerSpawnPosition2 = Place("PlayerSpawn2", t, new Vector3(0, 0, -8)).gameObject;
        hud.PlayerController = Node("PlayerController", ui);
        hud.dialogues = Node("Dialogues", t).AddComponent<Dialogues>();
        hud.CoinsText = Ui<Text>("Coins", ui);
        // The overlay and every portrait below start shut, so the scene opens with no conversation
        // on screen.
        hud.DialogueOverlay = Ui<Image>("DialogueOverlay", ui, false);
        hud.DialogueText = Ui<Text>("DialogueText", ui, false);
        hud.PlayerDialogueOn = Ui<Image>("PlayerDialogueOn", ui, false);
        hud.PlayerDialogueOff = Ui<Image>("PlayerDialogueOff", ui, false);
        hud.WifeDialogueOn = Ui<Image>("WifeDialogueOn", ui, false);
        hud.WifeDialogueOff = Ui<Image>("WifeDialogueOff", ui, false);
        hud.DaughterDialogueOn = Ui<Image>("DaughterDialogueOn", ui, false);
        hud.DaughterDialogueOff = Ui<Image>("DaughterDialogueOff", ui, false);
        // The buttons sit on the dialogue overlay: the HUD writes a label (found only on active objects) as it opens the talk.
        Transform talk = hud.DialogueOverlay.transform;
        hud.DialogueNextButton = Labelled("Next", talk);
        hud.RejectButton = Labelled("Reject", talk);
        // Shown makes only this button active, so it appears whenever the overlay opens. Next and
        // Reject keep whatever state Labelled leaves them in.
        hud.Dialogue2NextButton = Shown("Next2", talk);
        hud.ExitTrigger = Exit(t);
        // Both guides start shut.
        hud.WifeGuide = Node("WifeGuide", t, false);
        hud.OutsideGuide = Node("OutsideGuide", t, false);

        // Five actors are made, but handler.Wife and handler.Kids below take only Wife, Daughter2
        // and Boy2.
        hud.Wife = Actor("Wife", t, true);
        hud.Daughter1 = Actor("Daughter1", t, true);
        hud.Boy1 = Actor("Boy1", t, true);
        hud.Daughter2 = Actor("Daughter2", t, true);
        hud.Boy2 = Actor("Boy2", t, true);
        // Through Follower, each of these gets a NavMeshAgent, a trigger collider and
        // FollowersScript.
        hud.FollowingWife = Follower("FollowingWife", t);
        hud.FollowingDaughter = Follower("FollowingDaughter", t);
        hud.FollowingBoy = Follower("FollowingBoy", t);
        // Each bag is a shut child of its follower, so it moves with that follower and shows only
        // when switched on.
        hud.SchoolBags = new[] { Node("SchoolBag1", hud.FollowingDaughter.transform, false), Node("SchoolBag2", hud.FollowingBoy.transform, false) };
        // The handler's fields are arrays, so single objects are wrapped in one-element arrays.
        handler.Wife = new[] { hud.Wife };
        handler.Kids = new[] { hud.Daughter2, hud.Boy2 };
        handler.TalkingPlayer = new[] { Actor("TalkingPlayer", t) };
        // The camera order is fixed here: the wife's talk camera at index 0, the daughter's at
        // index 1.
        handler.Cameras = new[] { Shot("WifeTalkCamera", t), Shot("DaughterTalkCamera", t) };
        // One asking spot per task in the turn (UserPrefs.RoundRobin 0..4); only the current one is shown.
        string[] tasks = { "WifeToOffice", "WifeToDanceClub", "KidsToSchool", "GroceryStore", "FamilyToRestuarant" };
        // Each name becomes a shut node under House. The five assignments below map them by index,
        // so reordering the array would hand the handler the wrong spots.
        GameObject[] spots = tasks.Select(n => Node(n, t, false)).ToArray();
        handler.WifeToOffice = spots[0];
        handler.WifeToDanceClub = spots[1];
        handler.KidsToSchool = spots[2];
        handler.GroceryStore = spots[3];
        handler.FamilyToRestuarant = spots[4];
        // Each spot gets its own WifeTrigger child, and Select keeps the order of spots, so
        // WifeTriggers[i] belongs to tasks[i]; for example, index 2 is KidsToSchool.
        handler.WifeTriggers = spots.Select(s =>
        {
            var ask = Spot<WifeTrigger>("WifeTrigger", s.transform);
            // Without this HUD reference the trigger could not reach the scene's HUD.
            ask.HUD = hud;
            return ask.gameObject;
        }).ToArray();
        // Unfinished in the game (they fade out and stop): shut.
        Spot<KidTriggerScript>("KidTrigger", t, false).HUD = hud;
        // Like the live triggers, both shut triggers are given the HUD, so switching either on
        // needs no further wiring.
        Spot<HouseJobsTrigger>("JobsTrigger", t, false).HUD = hud;
    }

    // The first visit offers the job; then the boss gives the office tasks in turn: the printer, a client to fetch,
    // cash to the bank, a client to lunch.
    public static void BuildOffice()
    {
        Transform canvas = Indoors();
        // The timer goes on the canvas rather than under OfficeHUD, so it stays active when the
        // HUD object shuts itself.
        TaskTimer(canvas);
        // The HUD shuts itself until the job is taken: the job offer stands beside it.
        Transform ui = Node("OfficeHUD", canvas).transform;
        var hud = ui.gameObject.AddComponent<OfficeHUDScript>();
        Transform t = Node("Office").transform;
        // The activity manager on the Office root and the HUD hold references to each other,
        // through hud.activitymanager and office.HUD.
        var office = hud.activitymanager = t.gameObject.AddComponent<OfficeActivitiesManager>();
        office.HUD = hud;
        hud.Player = Walker();
        hud.PlayerController = Node("PlayerController", ui);
        hud.PlayerSpawnPosition = Place("PlayerSpawn", t, new Vector3(0, 0, -6)).gameObject;
        // This second spawn point, at (4, 0, 0) against (0, 0, -6) for the normal spawn, places
        // the player at the printer.
        hud.PlayerPrinterActivitySpawnPosition = Place("PrinterSpawn", t, new Vector3(4, 0, 0)).gameObject;
        hud.dialogues = Node("Dialogues", t).AddComponent<Dialogues>();
        hud.CoinsText = Ui<Text>("Coins", ui);
        hud.DialogueOverlay = Ui<Image>("DialogueOverlay", ui, false);
        hud.DialogueText = Ui<Text>("DialogueText", ui, false);
        hud.PlayerDialogueOn = Ui<Image>("PlayerDialogueOn", ui, false);
        hud.PlayerDialogueOff = Ui<Image>("PlayerDialogueOff", ui, false);
        hud.BossDialogueOn = Ui<Image>("BossDialogueOn", ui, false);
        hud.BossDialogueOff = Ui<Image>("BossDialogueOff", ui, false);
        // BossNext is made active inside the shut overlay, while PrinterNext stays as Labelled
        // leaves it.
        hud.BossDialogueNextButton = Shown("BossNext", hud.DialogueOverlay.transform);
        hud.PrinterActivityNextButton = Labelled("PrinterNext", hud.DialogueOverlay.transform);
        var popup = Ui<OfficePopup>("FirstTimePopup", canvas, false);
        popup.HUD = hud;
        // No field keeps the Continue button. It is made active inside the shut popup, so it shows
        // as soon as the popup opens.
        Shown("Continue", popup.transform);
        hud.FirstTimePopup = popup.gameObject;
        hud.OfficeExit = Exit(t);
        hud.OutsideGuide = Node("OutsideGuide", t, false);
        hud.InterviewBossGuide = Node("InterviewBossGuide", t, false);
        hud.BossGuide = Node("BossGuide", t, false);
        // Unlike the guides, the pointer is created active.
        hud.LookAtBossPointer = Node("LookAtBossPointer", t);
        hud.Client = Actor("Client", t);
        hud.PickedUpClient = Actor("PickedUpClient", t);
        // The manager's PlayerCashBox and the HUD's CashBox are two separate shut objects.
        office.PlayerCashBox = Node("PlayerCashBox", t, false);
        hud.CashBox = Node("CashBox", t, false);
        hud.WorkingPlayer = Actor("WorkingPlayer", t, true);
        hud.TalkingSecratory = Actor("TalkingSecratory", t, true);
        hud.TalkingPlayer = Actor("TalkingPlayer", t);
        hud.Boss = Actor("Boss", t, true);
        hud.BossCamera = Shot("BossCamera", t);
        hud.TalkingSecratory1 = Actor("TalkingSecratory1", t, true);
        hud.TalkinBoss1 = Actor("TalkingBoss1", t, true);
        hud.TalkingToPlayerBoss = Actor("TalkingToPlayerBoss", t);
        hud.IdleSecratory = Actor("IdleSecratory", t);
        var handOver = Spot<ClientPickupBossTriggerScript>("ClientToBossTrigger", t, false);
        handOver.HUD = hud;
        // The HUD and the manager are both given the same hand-over trigger object.
        hud.ClientToBossTrigger = office.ClientToBossTrigger = handOver.gameObject;
        office.ClientBossCutScene = Node("ClientBossCutScene", t, false);
        office.Boss = new[] { hud.Boss };
        office.TalkingPlayer = new[] { hud.TalkingPlayer };
        // The manager's arrays reuse the HUD's Boss, TalkingPlayer and BossCamera rather than
        // creating new ones.
        office.Cameras = new[] { hud.BossCamera };
        // Each activity's room, shown when it is the boss's next task (UserPrefs.OfficeRoundRobin), with the boss's trigger.
        office.InterviewActivity = Node("InterviewActivity", t, false);
        office.PrinterActivity = Node("PrinterActivity", t, false);
        office.PickUpClient = Node("PickUpClient", t, false);
        office.DepositCash = Node("DepositCash", t, false);
        office.ClientToLunch = Node("ClientToLunch", t, false);
        // Each BossTrigger is a child of its shut room, so it works only after that room is
        // activated. BossTriggers keeps the room order, so index 3 is the DepositCash room's
        // trigger.
        office.BossTriggers = new[] { office.InterviewActivity, office.PrinterActivity, office.PickUpClient, office.DepositCash, office.ClientToLunch }.Select(room =>
        {
            var boss = Spot<BossTriggerScript>("BossTrigger", room.transform);
            boss.HUD = hud;
            return boss.gameObject;
        }).ToArray();

        // The printer task: out of cartridge, fetch one, print, take the prints to the boss.
        Transform p = Node("PrinterTask", t, false).transform;
        // hud.PrinterActivity is this PrinterTask node, a different object from
        // office.PrinterActivity, the room that holds the boss trigger.
        hud.PrinterActivity = p.gameObject;
        hud.PrinterGuide = Node("PrinterGuide", p, false);
        // The printer, cartridge and near-boss triggers each start shut inside the shut task node
        // and are handed to the HUD as game objects.
        var printer = Spot<PrinterTriggerScript>("PrinterTrigger", p, false);
        printer.HUD = hud;
        hud.PrinterTrigger = printer.gameObject;
        var cartridge = Spot<CartridgeTriggerScript>("CartridgeTrigger", p, false);
        cartridge.HUD = hud;
        hud.CartridgeTrigger = cartridge.gameObject;
        var nearBoss = Spot<NearBossTriggerScript>("NearBossTrigger", p, false);
        nearBoss.HUD = hud;
        hud.NearBossTrigger = nearBoss.gameObject;
        hud.Cartridge = Node("Cartridge", p);
        hud.PrintOnTable = Node("PrintOnTable", p);
        hud.LookAtPrinter = Node("LookAtPrinter", p);
        hud.PlayerNearPrinter = Actor("PlayerNearPrinter", p);
        hud.PlayerNearCartridge = Actor("PlayerNearCartridge", p);
        hud.PlayerNearBoss = Actor("PlayerNearBoss", p);
        // The player's cartridge and first print are shut children of PlayerNearPrinter; the
        // second print is a shut child of PlayerNearBoss.
        hud.PlayerCartridge = new[] { Node("Cartridge", hud.PlayerNearPrinter.transform, false) };
        hud.PlayerPrint = new[] { Node("Print1", hud.PlayerNearPrinter.transform, false), Node("Print2", hud.PlayerNearBoss.transform, false) };
        hud.PrinterCamera = Shot("PrinterCamera", p);
        hud.CartridgeCamera = Shot("CartridgeCamera", p);
    }

    // The secretary greets and guides; the deposit counter (the office's cash task), the loan desk and the ATM.
    public static void BuildBank()
    {
        Transform ui = Indoors();
        TaskTimer(ui);
        // This HUD type names its player field in lowercase, unlike the house and office HUDs.
        var hud = ui.gameObject.AddComponent<HudScript>();
        Transform t = Node("Bank").transform;
        hud.player = Walker();
        hud.PlayerController = Node("PlayerController", ui);
        hud.PlayerSpawnPosition = Place("PlayerSpawn", t, new Vector3(0, 0, -6)).gameObject;
        hud.dialogues = Node("Dialogues", t).AddComponent<Dialogues>();
        hud.CoinsText = Ui<Text>("Coins", ui);
        // The bank shows cash next to coins, in its own text.
        hud.CashText = Ui<Text>("Cash", ui);
        hud.DialogueOverlay = Ui<Image>("DialogueOverlay", ui, false);
        hud.DialogueText = Ui<Text>("DialogueText", ui, false);
        hud.PlayerDialogueOn = Ui<Image>("PlayerDialogueOn", ui, false);
        hud.PlayerDialogueOff = Ui<Image>("PlayerDialogueOff", ui, false);
        hud.EmpDialogueOn = Ui<Image>("EmployeeDialogueOn", ui, false);
        hud.EmpDialogueOff = Ui<Image>("EmployeeDialogueOff", ui, false);
        hud.CustomerDialogueOn = Ui<Image>("CustomerDialogueOn", ui, false);
        hud.CustomerDialogueOf = Ui<Image>("CustomerDialogueOff", ui, false);
        hud.LoanEmpDialogueOn = Ui<Image>("LoanEmployeeDialogueOn", ui, false);
        hud.LoanEmpDialogueOf = Ui<Image>("LoanEmployeeDialogueOff", ui, false);
        // These four Next buttons are made directly under the UI root, not on the dialogue
        // overlay.
        hud.ATMDialogueNextButton = Labelled("GuideNext", ui);
        hud.DepositNextButton = Labelled("DepositNext", ui);
        hud.JobDialogueNextButton = Labelled("JobNext", ui);
        hud.LoanDialogueNextButton = Labelled("LoanNext", ui);
        // Amount("Deposit", "1000 $") names the button Deposit1000 and labels it "1000 $"; all six
        // deposit and loan buttons stay shut.
        hud.DepositAmount1 = Amount("Deposit", "1000 $", ui);
        hud.DepositAmount2 = Amount("Deposit", "2000 $", ui);
        hud.DepositAmount3 = Amount("Deposit", "5000 $", ui);
        hud.LoanAmount1 = Amount("Loan", "100 $", ui);
        hud.LoanAmount2 = Amount("Loan", "200 $", ui);
        hud.LoanAmount3 = Amount("Loan", "500 $", ui);
        hud.OutOfCoinsPopup = Node("OutOfCoinsPopup", ui, false);

        // The ATM's screens; the amounts are buttons labelled as the HUD reads them.
        hud.ATMImage = Ui<Image>("ATM", ui, false);
        Transform atm = hud.ATMImage.transform;
        hud.ATMMainScreen = Node("MainScreen", atm, false);
        hud.CashWithdrawalScreen = Node("CashWithdrawalScreen", atm, false);
        // Each withdrawal button, named Withdraw1000 through Withdraw10000, is made active inside
        // the shut withdrawal screen, so the buttons appear when that screen opens; no field keeps
        // them.
        foreach (string amount in new[] { "1000 $", "2000 $", "5000 $", "10000 $" }) Amount("Withdraw", amount, hud.CashWithdrawalScreen.transform).gameObject.SetActive(true);
        hud.BalanceInquiryScreen = Node("BalanceInquiryScreen", atm, false);
        hud.BalanceInquiryText = Ui<Text>("Balance", hud.BalanceInquiryScreen.transform);
        hud.AnotherTransactionScreen = Node("AnotherTransactionScreen", atm, false);
        hud.CollectCashScreen = Node("CollectCashScreen", atm, false);
        hud.InsufficientCashScreen = Node("InsufficientCashScreen", atm, false);

        hud.BankSecratory = Actor("BankSecratory", t, true);
        hud.WalkingGirl = Actor("WalkingGirl", t);
        hud.ATMGuide = Node("ATMGuide", t, false);
        hud.LoanGuide = Node("LoanGuide", t, false);
        hud.DepositGuide = Node("DepositGuide", t, false);
        hud.JobGuide = Node("JobGuide", t, false);
        // These five triggers are created without false, so they are active from the start.
        hud.SecratoryTrigger = Spot<EmployeeTrigger>("SecratoryTrigger", t).gameObject;
        hud.ATMTrigger = Spot<ATMTrigger>("ATMTrigger", t).gameObject;
        hud.DepositTrigger = Spot<DepositCashTrigger>("DepositTrigger", t).gameObject;
        hud.LoanTrigger = Spot<LoanTrigger>("LoanTrigger", t).gameObject;
        hud.JobTrigger = Spot<JobTriggerScript>("JobTrigger", t).gameObject;
        hud.ExitTrigger = Exit(t);
        // The chained assignment gives the HUD to both triggers' components. These are fetched
        // back with GetComponent from the objects Spot just created.
        hud.SecratoryTrigger.GetComponent<EmployeeTrigger>().HUD = hud.ATMTrigger.GetComponent<ATMTrigger>().HUD = hud;
        // The HUD is assigned the same way to the deposit, loan and job triggers.
        hud.DepositTrigger.GetComponent<DepositCashTrigger>().HUD = hud.LoanTrigger.GetComponent<LoanTrigger>().HUD = hud.JobTrigger.GetComponent<JobTriggerScript>().HUD = hud;

        hud.PlayerForDeposit = Actor("PlayerForDeposit", t);
        // The deposit employee is one of several actors here that get the extra true argument.
        hud.DepositEmployee = Actor("DepositEmployee", t, true);
        hud.DepositCamera = Shot("DepositCamera", t);
        hud.DepositCash = Node("DepositCash", t, false);
        hud.PlayerForLoan = Actor("PlayerForLoan", t);
        hud.LoanEmployee = Actor("LoanEmployee", t);
        hud.LoanCamera = Shot("LoanCamera", t);
        hud.PlayerOnJob = Actor("PlayerOnJob", t);
        hud.Customer1 = Actor("Customer1", t);
        hud.Customer2 = Actor("Customer2", t);
        hud.JobCamera = Shot("JobCamera", t);
        // JobCash starts shut.
        hud.JobCash = Node("JobCash", t, false);
    }

    // The city's ends of the tasks with no building: the wife's work and the school finish theirs; the client waits at home.
    static void TaskDestinations(GTT_TriggerManager gtt)
    {
        // Each destination is a shut node at a fixed world position; wife's work at (-40, 0, 40)
        // and school at (40, 0, -40) sit at opposite corners.
        gtt.triggerWifeWork = Destination("WifeWorkTrigger", gtt.transform, new Vector3(-40, 0, 40));
        var work = gtt.triggerWifeWork.AddComponent<TaskComplete>();
        // Both completions below award 1200 points and differ only in the task and the text.
        work.taskToAccomplish = TaskName.Home_WifeToWork;
        work.accomplishText = "Your wife reached her work.";
        work.accomplishPoints = 1200;
        gtt.triggerSchool = Destination("SchoolTrigger", gtt.transform, new Vector3(40, 0, -40));
        var school = gtt.triggerSchool.AddComponent<TaskComplete>();
        school.taskToAccomplish = TaskName.Home_KidsToSchool;
        school.accomplishText = "The kids reached school.";
        school.accomplishPoints = 1200;
        gtt.triggerClientApartment = Destination("ClientApartmentTrigger", gtt.transform, new Vector3(60, 0, -20));
        // The client's apartment does not complete a task. It gets RedirectToOffice, with a shut
        // cut-scene node under the trigger manager.
        gtt.triggerClientApartment.AddComponent<RedirectToOffice>().activityPickUpClient = Node("ClientPickupCutScene", gtt.transform, false);
    }

    static GameObject Destination(string name, Transform parent, Vector3 position)
    {
        GameObject go = Node(name, parent, false);
        // The position is set after parenting and through transform.position, which is world
        // space, so where the parent sits does not shift it.
        go.transform.position = position;
        // As a trigger, the collider reports entry through OnTriggerEnter instead of blocking
        // whatever walks in.
        go.AddComponent<BoxCollider>().isTrigger = true;
        // The marker is active, but it shows only once its shut parent is switched on.
        Node("Marker", go.transform);
        return go;
    }

    // The task's countdown, shown while a task runs.
    static void TaskTimer(Transform ui)
    {
        var timer = Node("TaskTimer", ui).AddComponent<GTT_TimeHandler>();
        // The Time text sits under a shut Frame, so it stays hidden until Frame is activated, even
        // though the timer node itself is active.
        timer.timeText = Ui<Text>("Time", Node("Frame", timer.transform, false).transform);
    }

    // Walks after the player on the nav mesh.
    static GameObject Follower(string name, Transform parent)
    {
        GameObject go = Actor(name, parent);
        // The agent type is taken from the UnityEngine namespace.
        go.AddComponent<UnityEngine.NavMeshAgent>();
        // The trigger collider lets the follower report contacts without pushing the player.
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<FollowersScript>();
        return go;
    }

    // A button the scene holds shown (on its shut parent).
    static Button Shown(string name, Transform parent)
    {
        Button button = Labelled(name, parent);
        // Only the button is activated, so a shut parent still keeps it hidden until the parent
        // opens.
        button.gameObject.SetActive(true);
        return button;
    }

    // A shut button whose label is the amount the HUD reads.
    static Button Amount(string kind, string amount, Transform parent)
    {
        // The name takes the amount's first word: "5000 $" splits to "5000", giving Deposit5000.
        Button button = Labelled(kind + amount.Split(' ')[0], parent);
        // The label is the Text on the button's first child. It is replaced by the full amount,
        // currency sign included.
        button.transform.GetChild(0).GetComponent<Text>().text = amount;
        return button;
    }
}
