// Issue 9: the dance bar, drink bar, restaurant, grocery store, stunt course and the robbers' chase, as their scenes join them.
using System;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelviRa;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test loads one scene through Load, drives it by sending trigger messages and calling HUD
/// click handlers, advances the clock with Host.Run or Host.Step, and then checks the task globals,
/// the coin balance and Host.Exceptions. The coin figures the tests expect, such as 995 after a
/// meal, are 1000 less what the scene charged.
/// </summary>
public class BarsAndStuntsTests : GameTest
{
    // Loads the scene as GTTSceneManager would. The player has completed a level and seen the cross-promotion before,
    // so a completion shows LevelComplete.
    static T Load<T>(string scene, TaskName task = TaskName.none) where T : Object
    {
        // Scene registration and the task globals are set before LoadScene, so the scene's
        // start-up code reads this task and its end time.
        Scenes.Register();
        Constants.currentTask = task;
        Constants.isTaskAssigned = task != TaskName.none;
        // The end time is on the Time.time clock. A scene that starts its own task replaces it:
        // the dance task moves it to about 300 s ahead.
        Constants.endTimeForActiveTask = 600;
        UserPrefs.currentLevelForRateUs = 1;
        SceneManager.LoadScene(scene);
        // Two frames let the loaded scene's objects start before CPShown is set and before
        // FindObjectOfType looks for T.
        Host.Step(2);
        GameManager.Instance.CPShown = true;
        // Returns the first active T found, or null if the scene has none.
        return Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// Sends OnTriggerEnter to every component on the trigger's object. By default the collider is
    /// the one on the object tagged "Player". Tests that drive a cart or a car pass that collider
    /// instead.
    /// </summary>
    static void Enter(GameObject trigger, Collider who = null)
    {
        trigger.SendMessage("OnTriggerEnter", who ?? GameObject.FindWithTag("Player").GetComponent<Collider>());
    }

    /// <summary>
    /// The name of the clip now playing on the SoundManager's AudioSource, compared against clip
    /// names such as "danceBarBgSound".
    /// </summary>
    static string Music => SoundManager.Instance.GetComponent<AudioSource>().clip.name;

    static GameManager.GameState State => GameManager.Instance.GetCurrentGameState();

    /// <summary>
    /// Looks up a child by name, so i = 2 finds "Order2" under the menu.
    /// </summary>
    static Button Order(GameObject menu, int i) => menu.transform.Find("Order" + i).GetComponent<Button>();

    // The waiter's talk clicked through to the menu, then a dish and a drink ordered.
    static void Meal(Button next, Action click, Image menu, GameObject drinks, Action<Button> food, Action<Button> drink, int dish, int beverage)
    {
        while (next.gameObject.activeSelf) click();
        // The 4.1 s covers the delay between the waiter's talk closing and the food menu opening,
        // which the next assertion checks.
        Host.Run(4.1f);
        Assert.True(menu.gameObject.activeSelf);
        // The dish goes first. The beverages menu only follows a dish order, as the out-of-cash
        // test shows when it stays hidden.
        food(Order(menu.gameObject, dish));
        drink(Order(drinks, beverage));
    }

    /// <summary>
    /// cash is the balance before the reward. AssertCompleted(995) expects 995 plus
    /// rewardedCashAmount, the task cleared, the LEVELCOMPLETE state and no logged exceptions.
    /// </summary>
    static void AssertCompleted(int cash)
    {
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
        Assert.False(Constants.isTaskAssigned);
        Assert.Equal(TaskName.none, Constants.currentTask);
        Assert.Equal(cash + Constants.rewardedCashAmount, UserPrefs.totalCoins);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DanceBarGirlAcceptingADanceStartsItsTimedTaskAndCompletesItWithTheMusicFollowing()
    {
        var hud = Load<DanceBarHudScript>("BarDance");
        var cast = hud.charactermanager;
        Assert.Equal("danceBarBgSound", Music);
        Enter(cast.GirlsTrigger[0]);
        Host.Run(2);
        Assert.True(cast.TalkingPlayerWithGirl[0].activeSelf);
        hud.OnClickGirlDialogueNextButton();
        Assert.Equal(ConstantTexts.DanceBar_GirlDialoguesWithPlayer[0], hud.DialogueText.text);
        hud.OnClickGirlDialogueNextButton();
        Host.Run(4.1f);
        Assert.Equal(TaskName.DanceBar_DanceActivity, Constants.currentTask);
        // A window of 295 to 300 s from now shows that accepting the dance starts a task of about
        // five minutes, replacing the 600 set by Load.
        Assert.InRange(Constants.endTimeForActiveTask - Time.time, 295, 300);
        Assert.True(cast.DancingPlayer.activeSelf && cast.DancingGirls[0].activeSelf);
        Assert.Equal("dancingBgSound", Music);

        // After 12.1 s of dancing the task completes, the player is back at the spawn point and
        // the city music plays again.
        Host.Run(12.1f);
        Assert.Equal(hud.PlayerSpawnPosition.transform.position, hud.Player.transform.position);
        Assert.Equal("gamePlayBgSound", Music);
        Assert.False(hud.gameObject.activeSelf);
        AssertCompleted(1000);
    }

    [Fact]
    public void DanceBarGirlDeclinedReturnsThePlayerWithoutATaskAndTheDoorPlaysTheCityMusic()
    {
        // A reply of 1 makes the girl refuse, which shows the reject button. The test then checks
        // that the reply is reset to 0.
        Constants.DanceBarGirlReply = 1;
        var hud = Load<DanceBarHudScript>("BarDance");
        // The player is moved away first, so the later position check proves the decline returned
        // him to the spawn point.
        hud.Player.transform.position = new Vector3(5, 0, 5);
        Enter(hud.charactermanager.GirlsTrigger[1]);
        Host.Run(2);
        hud.OnClickGirlDialogueNextButton();
        Assert.True(hud.GirlDialogueRejectButton.gameObject.activeSelf);
        hud.OnClickGirlDialogueRejectButton();
        Host.Run(4.1f);
        Assert.False(Constants.isTaskAssigned);
        Assert.Equal(0, Constants.DanceBarGirlReply);
        Assert.True(hud.Player.activeSelf && hud.gameObject.activeSelf);
        Assert.Equal(hud.PlayerSpawnPosition.transform.position, hud.Player.transform.position);

        // With no task, the exit trigger switches to the city music without leaving through a
        // completion.
        Enter(hud.charactermanager.ExitTrigger);
        Assert.Equal("gamePlayBgSound", Music);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DanceBarWifeOnHerTaskDrinkingWithThePlayerCompletesIt()
    {
        // On the wife's task the girls' trigger and the exit trigger are hidden, so the drink
        // trigger is the only way on.
        var hud = Load<DanceBarHudScript>("BarDance", TaskName.Home_WifeToDanceClub);
        var cast = hud.charactermanager;
        Assert.True(cast.Wife.activeSelf && !cast.GirlsTrigger[0].activeSelf && !cast.ExitTrigger.activeSelf);
        Enter(cast.DrinkTrigger);
        Host.Run(2);
        hud.OnClickWifeDialogueNextButton();
        Host.Run(4.1f);
        Assert.True(cast.DrinkingWife.activeSelf && cast.DrinkingPlayer.activeSelf);
        // 6.1 s of drinking completes the task with no coins spent.
        Host.Run(6.1f);
        AssertCompleted(1000);
    }

    [Fact]
    public void DrinkBarWaitressSeatsTheClientWhoseLunchIsPaidEatenAndCompletesTheTask()
    {
        var hud = Load<BarDrHudScript>("BarDrink", TaskName.Office_ClientToLunch);
        Assert.True(hud.Client.activeSelf && !hud.DoJobTrigger.activeSelf && !hud.ExitTrigger.activeSelf);
        Enter(hud.WaitressTrigger);
        // ATMDialogue[0] is what this waitress says first.
        Assert.Equal(hud.dialogues.ATMDialogue[0], hud.DialogueText.text);
        hud.OnClickDialogueNextButton();
        Assert.Equal(ConstantTexts.PlayerToGuide[2], hud.DialogueText.text);
        hud.OnClickDialogueNextButton();
        Host.Run(2.1f);
        // The waitress walks off, the guide is seated and IsTriggered is back to false, so the
        // next trigger can fire.
        Assert.True(hud.WalkingWaitress.activeSelf && hud.EatingGuide.activeSelf && !hud.IsTriggered);

        Enter(hud.EatingTrigger);
        // 5.1 s until the client is swapped for its eating model at the table.
        Host.Run(5.1f);
        Assert.True(hud.EatingClient.activeSelf && !hud.Client.activeSelf);
        // Order2 and Order3 cost 5 coins between them, taking 1000 to 995.
        Meal(hud.OrderingDialogueNextButton, hud.OnClickingOrderingFoodNextButton, hud.FoodMenu, hud.BeveragesMenuScreen, hud.OnClickOrderButton, hud.OnClickOrderBeveragesButton, 2, 3);
        Assert.Equal(995, UserPrefs.totalCoins);
        Host.Run(4.1f);
        // Order i shows item i - 1: Order2 lights FoodItems[1] and Order3 lights Beverages[2].
        Assert.True(hud.FoodItems[1].activeSelf && hud.Beverages[2].activeSelf && hud.ClientFood.activeSelf);
        Assert.Equal("$ 995", hud.CoinsText.text);
        // The 14.1 s meal ends with the exit trigger and the player's controls back, and then the
        // task completes.
        Host.Run(14.1f);
        Assert.True(hud.ExitTrigger.activeSelf && hud.Player.activeSelf && hud.PlayerController.activeSelf);
        AssertCompleted(995);
    }

    [Fact]
    public void DrinkBarPedestrianLunchCompletesAndForgetsTheLady()
    {
        // PedistrianNumber picks which lady came along. 2 shows Pedistrian2 and hides Pedistrian1.
        UserPrefs.PedistrianNumber = 2;
        UserPrefs.isWithPedistrian = true;
        var hud = Load<BarDrHudScript>("BarDrink", TaskName.PedestrianToLunch);
        Assert.True(hud.Pedistrian2.activeSelf && !hud.Pedistrian1.activeSelf);
        Enter(hud.EatingTrigger);
        Host.Run(5.1f);
        Assert.True(hud.EatingPedistrian2.activeSelf);
        // Order3 and Order1 cost 2 coins together, taking 1000 to 998.
        Meal(hud.OrderingDialogueNextButton, hud.OnClickingOrderingFoodNextButton, hud.FoodMenu, hud.BeveragesMenuScreen, hud.OnClickOrderButton, hud.OnClickOrderBeveragesButton, 3, 1);
        Assert.Equal(998, UserPrefs.totalCoins);
        Host.Run(18.1f);
        // Completion clears the lady's number and flag, so she no longer follows into the city.
        Assert.Equal(0, UserPrefs.PedistrianNumber);
        Assert.False(UserPrefs.isWithPedistrian);
        AssertCompleted(998);
    }

    [Fact]
    public void DrinkBarMealWithoutTheCashForItFailsTheEatingTaskItStarted()
    {
        var hud = Load<BarDrHudScript>("BarDrink");
        // The balance is set after loading, and 3 coins is too little for the Order2 dish.
        UserPrefs.totalCoins = 3;
        Enter(hud.EatingTrigger);
        Host.Run(5.1f);
        // With no task running, sitting to eat assigns DrinkBar_EatActivity itself, so there is a
        // task for the refused order to fail.
        Assert.Equal(TaskName.DrinkBar_EatActivity, Constants.currentTask);
        while (hud.OrderingDialogueNextButton.gameObject.activeSelf) hud.OnClickingOrderingFoodNextButton();
        Host.Run(4.1f);
        hud.OnClickOrderButton(Order(hud.FoodMenu.gameObject, 2));
        Assert.True(hud.OutOfCashPopup.activeSelf && !hud.BeveragesMenuScreen.activeSelf);
        // Dismissing the popup crashes the task two frames later. Nothing is charged, so the
        // balance stays 3.
        hud.OnClickOutOfCashButton();
        Host.Step(2);
        Assert.Equal(GameManager.GameState.CRASHED, State);
        Assert.False(Constants.isTaskAssigned);
        Assert.Equal(3, UserPrefs.totalCoins);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DrinkBarBartenderJobRunsThroughItsTalkAndReturnsThePlayer()
    {
        var hud = Load<BarDrHudScript>("BarDrink");
        Enter(hud.DoJobTrigger);
        // 2.1 s later the player model is swapped for the job model with its own camera.
        Host.Run(2.1f);
        Assert.True(hud.PlayerDoingJob.activeSelf && hud.PlayerJobCamera.gameObject.activeSelf && !hud.Player.activeSelf);
        Host.Run(3);
        Assert.Equal(hud.dialogues.BarDrJobDialogues[0], hud.DialogueText.text);
        // Each click moves the dialogue on by one line: clicks 1 to 3 show BarDrJobDialogues[1] to
        // [3].
        for (int i = 1; i < 4; i++)
        {
            hud.OnClickJobDialogueNextButton();
            Assert.Equal(hud.dialogues.BarDrJobDialogues[i], hud.DialogueText.text);
        }
        Host.Run(1.1f);
        Assert.True(hud.Martini1.activeSelf);
        // After the martini is served, a fourth click ends the job and puts the player back at the
        // spawn point.
        hud.OnClickJobDialogueNextButton();
        Assert.True(hud.Player.activeSelf && !hud.PlayerDoingJob.activeSelf && !hud.Customer2.activeSelf);
        Assert.Equal(hud.PlayerSpawnPosition.transform.position, hud.Player.transform.position);
        Assert.False(hud.gameObject.activeSelf);
        Assert.Equal(0, Constants.rewardLevelComplete); // no task ran: nothing for the next one to take
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void RestaurantFamilyLunchGreetedOrderedPaidAndEatenCompletesTheTask()
    {
        var hud = Load<EatBarHUDScript>("BarEat", TaskName.Home_FamilyToRestaurant);
        var cast = hud.CharacterController;
        // On the family task the waitress trigger and the wife are shown and the exit trigger is
        // hidden until the meal ends.
        Assert.True(hud.WaitressTrigger.activeSelf && cast.Wife.activeSelf && !cast.ExitingTrigger.activeSelf);
        Enter(hud.WaitressTrigger);
        Assert.Equal(ConstantTexts.GuidingEmployee[0], hud.DialogueText.text);
        hud.OnClickDialogueNextButton();
        hud.OnClickDialogueNextButton();
        Host.Run(2.1f);
        Assert.True(cast.WalkingWaitress.activeSelf && hud.TriggerForEating.activeSelf);

        Enter(hud.TriggerForEating);
        Host.Run(5.1f);
        Assert.True(cast.EatingWife.activeSelf && cast.EatingBoy.activeSelf && !cast.Player.activeSelf);
        // Order1 twice costs 3 coins, taking 1000 to 997.
        Meal(hud.OrderingDialogueNextButton, hud.OnClickingOrderingFoodNextButton, hud.FoodMenu, hud.BeveragesMenuScreen, hud.OnClickOrderButton, hud.OnClickOrderBeveragesButton, 1, 1);
        Assert.Equal(997, UserPrefs.totalCoins);
        // 16.1 s of eating before the player and the exit come back.
        Host.Run(16.1f);
        Assert.True(cast.Player.activeSelf && hud.PlayerController.activeSelf && cast.ExitingTrigger.activeSelf && !cast.EatingWife.activeSelf);
        AssertCompleted(997);
    }

    // Through the store as the player goes: every item thrown in as its display lights it, the cart pushed to the counter, the bill run.
    static HUD_GS Shop(TaskName task)
    {
        var hud = Load<HUD_GS>("GroceryStore", task);
        GTTSceneManager.instance.currentScene = SceneName.GroceryStore;
        var store = GroceryStore.instance;
        // 11.1 s of opening before the HUD switches to the add-to-cart display.
        Host.Run(11.1f);
        Assert.Equal(HUDDisplayType.AddToCart, hud.currentDisplayType);
        Collider cart = GS_Driver.instance.GetComponent<Collider>();
        for (int i = 0; i < 3; i++)
        {
            // The display trigger's collider is sent to the cart driver, so the cart, not the
            // player, reaches each display.
            GS_Driver.instance.SendMessage("OnTriggerEnter", hud.itemDisplayTriggers[i].GetComponent<Collider>());
            // Single picks the one button showing its glow sprite. It throws if no button or more
            // than one is lit, which would fail the test.
            hud.pickItemButtons.Single(b => b.displayImage.sprite == b.storeItem.imgGlow).ItemClicked();
        }
        Assert.Equal(3, GS_Driver.instance.ObjectsInCart.Count);
        Host.Run(1.1f);
        Assert.Equal(HUDDisplayType.GetToCounter, hud.currentDisplayType);
        Assert.True(hud.joystick.activeSelf && store.getToTheCounter.activeSelf);

        // A virtual vertical axis at full value pushes the cart as the joystick would.
        var push = new VirtualAxis("Vertical") { Value = 1 };
        CnInputManager.RegisterVirtualAxis(push);
        Vector3 from = cart.transform.position;
        Host.Run(2);
        // Two seconds of pushing moves the cart 4 units, compared to one decimal place, so about 2
        // units a second.
        Assert.Equal(4, Vector3.Distance(from, cart.transform.position), 1);
        // Pushing stops before the counter trigger, so the billing scene starts with the cart
        // still.
        push.Value = 0;
        Enter(store.getToTheCounter, cart);
        // 7.1 s for the cutscene to reach the billing view and its pay button.
        Host.Run(7.1f);
        Assert.True(store.cutSceneBilling.activeSelf && hud.billPayButton.gameObject.activeSelf);
        return hud;
    }

    [Fact]
    public void GroceryItemsPickedPushedToTheCounterAndBilledThenPaidLeadBackToTheCity()
    {
        HUD_GS hud = Shop(TaskName.none);
        int total = hud.itemsPlacedInCart.Sum(i => i.price);
        foreach (StoreItem item in hud.itemsPlacedInCart) Assert.Contains(item.name, hud.billText.text);
        // The bill lists each item by name and ends with the total, spaced exactly as shown.
        Assert.EndsWith("Total Bill:       $ " + total, hud.billText.text);
        // The coins are already taken when the bill is shown, before Pay is clicked.
        Assert.Equal(1000 - total, UserPrefs.totalCoins);
        Assert.Empty(Host.Exceptions);

        // Paying only updates the coin text and, with no task, loads the city scene "WelviRa 1" 2
        // s later.
        hud.OnClickPaid();
        Assert.Equal("$" + (1000 - total), hud.coinText.text);
        Host.Run(2);
        Assert.Equal("WelviRa 1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GroceryTaskCompletesWhenTheBillIsPaid()
    {
        HUD_GS hud = Shop(TaskName.Home_GroceryStore);
        int total = hud.itemsPlacedInCart.Sum(i => i.price);
        hud.OnClickPaid();
        Host.Step(2);
        // With a grocery task the scene stays loaded, and paying completes the task instead.
        Assert.Equal("GroceryStore", SceneManager.GetActiveScene().name);
        AssertCompleted(1000 - total);
    }

    [Fact]
    public void StuntRingsPayAndLightTheNextAndTheCourseCompletesAdvancingTheStuntLevel()
    {
        var stunts = Load<StuntsManager>("Drive");
        // The Drive scene assigns CarStunt on its own within 1.6 s and puts the character in
        // driving mode.
        Host.Run(1.6f);
        Assert.True(Constants.isTaskAssigned);
        Assert.Equal(TaskName.CarStunt, Constants.currentTask);
        Assert.Equal(PersonMode.Drive, stunts.character.personMode);
        Collider car = stunts.vehicle.taggedColliders[0];
        StuntTrigger[] rings = stunts.allLevels[0].allTriggers;
        Assert.True(rings[0].triggerObj.activeSelf && !rings[1].triggerObj.activeSelf);
        // Each ring is entered with the car's collider. The first pays 10 coins (1000 to 1010),
        // hides its marker and lights the next ring.
        Enter(rings[0].gameObject, car);
        Assert.Equal(1010, UserPrefs.totalCoins);
        Assert.True(!rings[0].triggerObj.activeSelf && rings[1].triggerObj.activeSelf);
        Enter(rings[1].gameObject, car);
        Enter(rings[2].gameObject, car);
        // Three rings pay 30 in all, and 2.1 s later the stunt level rises from 0 to 1 and the
        // completion reward is added to 1030.
        Host.Run(2.1f);
        Assert.Equal(1, UserPrefs.stuntLevel);
        Assert.False(stunts.hud.gameObject.activeSelf);
        AssertCompleted(1030);
    }

    [Fact]
    public void TimedStuntLevelFailsOnlyWhenItsTimeRunsOut()
    {
        // Stunt level 1 selects allLevels[1], a level with a time limit.
        UserPrefs.stuntLevel = 1;
        Host.Run(120);
        var stunts = Load<StuntsManager>("Drive");
        StuntLevel level = stunts.allLevels[1];
        // The task still runs at 50 s. The failure shows by 60.1 s, so its limit falls between
        // those times.
        Host.Run(50);
        Assert.True(Constants.isTaskAssigned);
        StuntTrigger ring = level.allTriggers.First(r => r.gameObject.activeSelf);
        Enter(ring.gameObject, stunts.vehicle.taggedColliders[0]);
        Assert.Equal(1010, UserPrefs.totalCoins);
        Assert.False(ring.triggerObj.activeSelf);
        // Disabling the collider is what keeps a ring from paying twice.
        Assert.False(ring.GetComponent<Collider>().enabled); // it pays once
        Host.Run(10.1f);
        Assert.Equal(GameManager.GameState.CRASHED, State);
        Assert.False(Constants.isTaskAssigned);
        // A failed course leaves the stunt level where it was.
        Assert.Equal(1, UserPrefs.stuntLevel);
        Assert.Empty(Host.Exceptions);
    }

    // The city on a later visit (arrival seen, first mission cleared) with the given task running.
    static ManagerOperations City(TaskName task)
    {
        UserPrefs.arrivalShown = true;
        UserPrefs.MarkMissionCleared(1);
        Load<ManagerOperations>("WelviRa 1", task);
        // GAMEPLAY is set directly, since this load skips any menu that would set it.
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        return ManagerOperations.instance;
    }

    [Fact]
    public void RobbersShownOnTheWayToTheBankChaseTheDrivingPlayerAndThreeHitsFailTheTask()
    {
        ManagerOperations ops = City(TaskName.Office_CashWithdrawal);
        Host.Run(0.1f);
        var robbers = Object.FindObjectOfType<IntroDaku>();
        Camera main = ops.MainCamera.GetComponent<Camera>();
        // While the robbers are shown, the HUD, player control and main camera are all off. 9 s
        // later they are all back.
        Assert.False(ops.HUD.gameObject.activeSelf || Constants.userCanControl || main.enabled);
        Assert.Equal("Get to the Bank, before these robbers catch you.", GTTInfoManager.instance.topInfo.textForInfo.text);
        Host.Run(9);
        Assert.True(ops.HUD.gameObject.activeSelf && Constants.userCanControl && main.enabled);

        GameObject car = GameObject.Find("PlayerCar");
        // The player is sent the car's driver-door trigger and then the sit button, as a player at
        // the door would.
        ops.player.SendMessage("OnTriggerEnter", car.transform.Find("DriverDoor").GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        Host.Run(5);
        // Once the player is driving, both robber cars aim at his transform.
        Assert.Equal(ops.player.transform, robbers.car1.targetTransform);
        Assert.Equal(ops.player.transform, robbers.car2.targetTransform);

        // The cars touching for two seconds, reported each frame as the physics engine does: a hit a second.
        var hit = new Collision { gameObject = car };
        // The loop steps one frame at a time until 2.1 s have passed, sending OnCollisionStay with
        // the player's car on every frame.
        for (float end = Time.time + 2.1f; Time.time < end; Host.Step()) robbers.car1.SendMessage("OnCollisionStay", hit);
        // After 2.1 s of contact the task is still running. The failure shows within the next 1.1
        // s.
        Assert.True(Constants.isTaskAssigned);
        Host.Run(1.1f);
        Assert.Equal(GameManager.GameState.CRASHED, State);
        Assert.Equal(TaskName.none, Constants.currentTask);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DrivingTheClientThreeHardHitsOnTrafficFailThePickupAndSoftBumpsDoNot()
    {
        ManagerOperations ops = City(TaskName.Office_ClientPickUp);
        // The safe-drive flag turns on the counting of hits on traffic during the pickup.
        Constants.isDriveSafe = true;
        Host.Run(1);
        GameObject car = GameObject.Find("PlayerCar");
        GameObject traffic = ops.trafficSpawner.transform.GetChild(0).gameObject;
        // A bump at 3 units of relative speed does not count, so it is sent first to show it is
        // ignored.
        car.SendMessage("OnCollisionEnter", new Collision { gameObject = traffic, relativeVelocity = new Vector3(0, 0, 3) });
        for (int i = 0; i < 3; i++)
        {
            // Each hard hit at 6 comes 1.1 s after the one before, and the task still runs before
            // each.
            Host.Run(1.1f);
            Assert.True(Constants.isTaskAssigned);
            car.SendMessage("OnCollisionEnter", new Collision { gameObject = traffic, relativeVelocity = new Vector3(0, 0, 6) });
        }
        // The failure lands about 2 s after the third hard hit: still assigned at 1.9 s, crashed
        // by 2.1 s.
        Host.Run(1.9f);
        Assert.True(Constants.isTaskAssigned);
        Host.Run(0.2f);
        Assert.Equal(GameManager.GameState.CRASHED, State);
        Assert.Empty(Host.Exceptions);
    }
}
