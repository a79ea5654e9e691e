/*
 * Builds the city scene with Host.Build after setting UserPrefs and Constants, which its start-up
 * reads, then drives it by trigger messages, HUD calls and virtual input. The tests cover start-up
 * placement and mission points, walking, entering and leaving each kind of vehicle, steering
 * modes, the shops, and pedestrians. City() gives most tests the same later-visit start with
 * missions 1, 3 and 4 cleared and play running. EnterShop and TalkToLady take the player through a
 * trigger into a shop panel or a pedestrian talk. Start-up values must be set before the first
 * Step after Build, or the scene will not see them.
 */
using System.Linq;
using UnityEngine;
using WelviRa;
using Xunit;

public class CityTests : GameTest
{
    [Fact]
    public void CityStartResetsCountersPlacesThePlayerShowsTheHudAndAutoStartsMissionOne()
    {
        // Marking the arrival as seen skips the arrival sequence, so the first Step runs the plain
        // start-up.
        UserPrefs.arrivalShown = true;
        // A nonzero count shows that the start-up resets it to 0.
        Constants.GangstersKilled = 5;
        Host.Build(Scenes.BuildCity);
        Host.Step();

        Assert.Equal(0, Constants.GangstersKilled);
        ManagerOperations ops = ManagerOperations.instance;
        // With no mission cleared, traffic and pedestrians stay off. The next test shows them on
        // after three missions.
        Assert.False(ops.trafficSpawner.activeSelf);
        Assert.False(ops.pedestrianSpawner.activeSelf);
        Assert.Equal(new Vector3(-20, 0, 0), ops.player.transform.position); // from the menus, early levels start at home
        Assert.Equal(PlayerDataController.Instance.playerData.GetPlayerCash().ToString(), ops.HUD.coinText.text);
        Assert.Equal("1", ops.HUD.healthKits.text);
        // Mission one starts on its own within 0.5 s, and all start points are hidden while it
        // runs.
        Host.Run(0.5f);
        Assert.Equal(1, MissionManager.Instance.CurrentMission.MissionIndex);
        Assert.All(MissionManager.Instance.levelMissionStartPoints, p => Assert.False(p.activeSelf));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AfterThreeClearedMissionsTrafficRunsAndOnlyTheUnclearedMissionsShowTheirStartPoints()
    {
        ManagerOperations ops = City();
        Assert.True(ops.trafficSpawner.activeSelf);
        Assert.True(ops.pedestrianSpawner.activeSelf);
        Assert.True(ops.HUD.MessagePanel.gameObject.activeSelf);
        Assert.Null(MissionManager.Instance.CurrentMission);
        Assert.All(MissionManager.Instance.levelMissionStartPoints, p =>
            Assert.Equal(!UserPrefs.IsMissionCleared(p.GetComponent<MissionPoint>().ParentMission.MissionIndex), p.activeSelf));
        // At least one mission is left uncleared, so the check above is not met by hiding every
        // point.
        Assert.Contains(MissionManager.Instance.levelMissionStartPoints, p => p.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WithAHomeTaskThePlayerStartsAtHomeBesideTheTaskCar()
    {
        UserPrefs.arrivalShown = true;
        // A home task with 300 s left makes the start-up place the player at home rather than pick
        // a mission.
        Constants.isTaskAssigned = true;
        Constants.currentTask = TaskName.Home_WifeToWork;
        Constants.endTimeForActiveTask = 300;
        Host.Build(Scenes.BuildCity);
        Host.Run(0.5f);

        Assert.Equal(new Vector3(-20, 0, 0), ManagerOperations.instance.player.transform.position);
        // The task car is spawned 4 units along z from the player at home.
        Assert.Equal(new Vector3(-20, 0, 4), GameObject.Find("Vehicle1(Clone)").transform.position);
        Assert.Null(MissionManager.Instance.CurrentMission);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WithNoTaskThePlayerStartsAtTheDoorOfTheBankHeLeft()
    {
        UserPrefs.arrivalShown = true;
        Host.Build(Scenes.BuildCity);
        // previousScene is set after Build but before the first Step, so start-up places the
        // player at the bank door, (20, 0, -20).
        GTTSceneManager.instance.previousScene = SceneName.Bank;
        Host.Step();
        Assert.Equal(new Vector3(20, 0, -20), ManagerOperations.instance.player.transform.position);
    }

    // The city as a later visit finds it: arrival seen, the three first missions cleared (none auto-starts), in play.
    internal static ManagerOperations City()
    {
        UserPrefs.arrivalShown = true;
        // Missions 1, 3 and 4 are marked cleared, so no mission starts on its own.
        foreach (int mission in new[] { 1, 3, 4 }) UserPrefs.MarkMissionCleared(mission);
        Host.Build(Scenes.BuildCity);
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        // 1.5 s runs past the 0.5 s in which mission one would otherwise start.
        Host.Run(1.5f);
        return ManagerOperations.instance;
    }

    [Fact]
    public void TheJoystickWalksThePlayerAlongTheCameraAndTheWalkToggleHalvesTheSpeed()
    {
        PersonController player = City().player;
        var stick = new CnControls.VirtualAxis("Vertical");
        CnControls.CnInputManager.RegisterVirtualAxis(stick);
        // Full vertical input walks the player along z, the way the camera faces at start.
        stick.Value = 1;
        Vector3 start = player.transform.position;
        Host.Run(1);
        // Running distance along z over one second.
        float run = player.transform.position.z - start.z;

        var toggle = UnityEngine.Object.FindObjectOfType<HUD_WalkRunToggle>();
        // Switching the toggle off only takes effect through UpdateToggle, which stores isRun and
        // enables the walk state.
        toggle.isRunToggle.isOn = false;
        toggle.UpdateToggle();
        start = player.transform.position;
        Host.Run(1);

        Assert.False(UserPrefs.isRun);
        Assert.True(toggle.walk.enabled);
        Assert.True(run > 4);
        // Walking covers half the running distance to two decimals: a 5-unit run second gives 2.5.
        Assert.Equal(run / 2, player.transform.position.z - start.z, 2);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AtTheDriverDoorTheSitButtonEntersTheCarThePedalsDriveItAndItLetsThePlayerOut()
    {
        ManagerOperations ops = City();
        PersonController player = ops.player;
        GameObject car = GameObject.Find("PlayerCar");
        // Entering the driver-door trigger only offers the get-in button. The sit button does the
        // entering.
        player.SendMessage("OnTriggerEnter", car.transform.Find("DriverDoor").GetComponent<Collider>());
        Assert.True(ops.HUD.getInCar.activeSelf);

        ops.HUD.ToggleSitButton();
        Host.Run(2);
        Assert.Equal(PersonMode.Drive, player.personMode);
        Assert.Equal(car.transform, player.transform.parent);
        // Driving swaps the main camera to the vehicle camera aimed at the car, hides the joystick
        // and shows the driving controls.
        var carCamera = ops.MainCamera.GetComponent<EVP.VehicleCameraController>();
        Assert.True(carCamera.enabled);
        Assert.Equal(car.transform, carCamera.target);
        Assert.True(ops.HUD.switchableObjects[0].activeSelf);
        Assert.False(ops.joystick.activeSelf);
        Assert.True(ops.HUD.getOutCar.activeSelf);

        ops.HUD.onPressAccelerateForward(true);
        // Two frames pass the button press on to the car's forward throttle.
        Host.Step(2);
        Assert.Equal(1, car.GetComponent<VehicleControl>().accelFwd);
        ops.HUD.onPressAccelerateForward(false);
        Host.Step(2);

        // The same sit button gets the player out and restores the third-person camera and the
        // joystick.
        ops.HUD.ToggleSitButton();
        Host.Run(2);
        Assert.Equal(PersonMode.FreeWalk, player.personMode);
        Assert.Null(player.transform.parent);
        Assert.False(carCamera.enabled);
        Assert.True(ops.MainCamera.GetComponent<vThirdPersonCamera>().enabled);
        Assert.True(ops.joystick.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WalkingIntoATrafficCarKicksItsDriverOutAndTheCarRejoinsTrafficOnceThePlayerLeavesIt()
    {
        ManagerOperations ops = City();
        PersonController player = ops.player;
        GameObject car = ops.trafficSpawner.transform.GetChild(0).gameObject;
        // The traffic car's own enter trigger, not a driver door, lets the player take it.
        car.transform.Find("EnterTrigger").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Host.Run(2);

        Assert.Equal(PersonMode.Drive, player.personMode);
        // Taking the car retags it as the player's vehicle, turns off its traffic AI and puts the
        // driver out at KickPosition.
        Assert.Equal(Constants.tagPlayerVehicle, car.tag);
        Assert.False(car.GetComponent<TSCarControl>().enabled);
        Assert.Equal(car.transform.Find("KickPosition").position, GameObject.Find("Driver(Clone)").transform.position);

        ops.HUD.ToggleSitButton();
        Host.Run(2);
        Assert.Equal(PersonMode.FreeWalk, player.personMode);
        Assert.Equal(Constants.tagTrafficVehicle, car.tag);
        // The car is handed back to traffic only once the player is 30 units away: ownership is
        // cleared and its AI is back on.
        player.transform.position += new Vector3(0, 0, -30);
        Host.Step(2);
        Assert.False(car.GetComponent<KickDriver>().isOwned);
        Assert.True(car.GetComponent<TSCarControl>().enabled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ACarThatLandsTiltedOnTheGroundIsSetUprightButNotOneTiltedAFewDegrees()
    {
        // A bare object with only CarStanding, and a ground tagged "Terrain", without loading the
        // city.
        var car = new GameObject("Car");
        car.AddComponent<CarStanding>();
        var ground = new GameObject("Ground") { tag = "Terrain" }.AddComponent<BoxCollider>();
        foreach (float tilt in new[] { -10f, 30f })
        {
            car.transform.localEulerAngles = new Vector3(tilt, 90, 0);
            car.SendMessage("OnTriggerEnter", ground);
            Host.Step(2);
            // A tilt of -10 is kept and reads back as 350, since Unity reports Euler angles from 0
            // to 360. A tilt of 30 is levelled to 0.
            Assert.Equal(tilt < 0 ? 350 : 0, car.transform.localEulerAngles.x, 1);
        }
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheSitButtonRidesTheBikeTheTankAndTheHelicopterAndGetsOffAgain()
    {
        ManagerOperations ops = City();
        PersonController player = ops.player;
        GameObject bike = GameObject.Find("Bike"), tank = GameObject.Find("Tank"), heli = GameObject.Find("Helicopter");
        var camera = ops.MainCamera;

        // The bike is entered through its DriverDoor child. The tank and the helicopter are
        // entered through their own colliders.
        player.SendMessage("OnTriggerEnter", bike.transform.Find("DriverDoor").GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        Host.Step();
        Assert.Equal(PersonMode.Drive, player.personMode);
        Assert.Equal(bike.transform, player.transform.parent);
        // The bike's rider model shows only while the player sits on it.
        Assert.True(bike.GetComponent<BikeAssist>().playerDriver.driverAnim.gameObject.activeSelf);
        ops.HUD.ToggleSitButton();
        Host.Step();
        Assert.Equal(PersonMode.FreeWalk, player.personMode);
        Assert.Null(player.transform.parent);
        Assert.False(bike.GetComponent<BikeAssist>().playerDriver.driverAnim.gameObject.activeSelf);

        player.SendMessage("OnTriggerEnter", tank.GetComponent<Collider>());
        Assert.True(ops.HUD.getInCar.activeSelf);
        ops.HUD.ToggleSitButton();
        Host.Step();
        Assert.Equal(PersonMode.Drive, player.personMode);
        Assert.True(Constants.IsInTank && ops.HUD.TankControls.activeSelf);
        // In the tank the player sits at its Seat with the tank camera on it, and leaves at its
        // GetOut point.
        Assert.Equal(tank.transform.Find("Seat").position, player.transform.position);
        Assert.True(camera.GetComponent<RTC_MainCamera>().enabled);
        Assert.Equal(tank, camera.GetComponent<RTC_MainCamera>().target);
        ops.HUD.ToggleSitButton();
        Host.Step();
        Assert.Equal(PersonMode.FreeWalk, player.personMode);
        Assert.False(Constants.IsInTank || ops.HUD.TankControls.activeSelf);
        Assert.Equal(tank.transform.Find("GetOut").position, player.transform.position);
        Assert.True(camera.GetComponent<vThirdPersonCamera>().enabled);

        player.SendMessage("OnTriggerEnter", heli.GetComponent<Collider>());
        Assert.True(ops.HUD.getInCar.activeSelf);
        ops.HUD.ToggleSitButton();
        Host.Step();
        Assert.Equal(PersonMode.Drive, player.personMode);
        Assert.True(Constants.IsInHelicopter && ops.HUD.HelicopterControls.activeSelf);
        // The helicopter keeps the third-person camera and moves its target to the helicopter,
        // then back to the player on leaving.
        Assert.Equal(heli.transform, camera.GetComponent<vThirdPersonCamera>().target);
        ops.HUD.ToggleSitButton();
        Host.Step();
        Assert.Equal(PersonMode.FreeWalk, player.personMode);
        Assert.False(Constants.IsInHelicopter || ops.HUD.HelicopterControls.activeSelf);
        Assert.Equal(player.transform, camera.GetComponent<vThirdPersonCamera>().target);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SteeringFollowsTheChosenControlsAndACarStuckUnderThrottleOffersTheRespawnButton()
    {
        ManagerOperations ops = City();
        GameObject car = GameObject.Find("PlayerCar");
        var rck = car.GetComponent<VehicleControl>();
        ops.player.SendMessage("OnTriggerEnter", car.transform.Find("DriverDoor").GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        Host.Run(2);

        // accelerometerFactor picks the steering input: 2 for the buttons, 0 for the on-screen
        // wheel and 1 for device tilt, set before each check.
        UserPrefs.accelerometerFactor = 2;
        ops.HUD.onPressTurnRight(true);
        Host.Step(2);
        Assert.Equal(1, rck.steerAmount);
        ops.HUD.onPressTurnRight(false);

        UserPrefs.accelerometerFactor = 0;
        // A drag moving from above the wheel to its right turns it, and the car's steer is read
        // straight from the wheel's input.
        var drag = new UnityEngine.EventSystems.PointerEventData { position = new Vector2(0, 100) };
        ops.HUD.steeringWheel.OnBeginDrag(drag);
        drag.position = new Vector2(100, 0);
        ops.HUD.steeringWheel.OnDrag(drag);
        Host.Step(2);
        Assert.Equal(ops.HUD.steeringWheel.GetInput(), rck.steerAmount);
        Assert.True(rck.steerAmount > 0.4f);

        UserPrefs.accelerometerFactor = 1;
        Host.SetAcceleration(new Vector3(-0.4f, 0, 0));
        Host.Step(2);
        // A tilt of -0.4 on x gives a steer of -0.6, 1.5 times the tilt.
        Assert.Equal(-0.6f, rck.steerAmount, 3);

        ops.HUD.onPressAccelerateForward(true);
        // With the throttle held for 2.5 s the respawn button appears.
        Host.Run(2.5f);
        Assert.True(ops.HUD.respawnButton.activeSelf);
        // The car is laid on its side first, so the respawn is seen to level it and move it.
        car.transform.rotation = Quaternion.Euler(0, 0, 90);
        Vector3 stuckAt = car.transform.position;
        ops.HUD.OnRespawnButtonPressed();
        Assert.False(ops.HUD.respawnButton.activeSelf);
        Assert.Equal(Quaternion.identity, car.transform.rotation);
        Assert.NotEqual(stuckAt, car.transform.position);
        Assert.Empty(Host.Exceptions);
    }

    // The shop panel a player reaches from its trigger in the city, through the activity popup.
    static void EnterShop(ManagerOperations ops, string trigger)
    {
        GameObject.Find(trigger).SendMessage("OnTriggerEnter", ops.player.GetComponent<Collider>());
        Assert.True(ops.HUD.activityPopup.activeSelf);
        // The 2 s wait covers the change into the shop, after which InShop is set and the HUD
        // panel is hidden.
        ops.HUD.StartActivity();
        Host.Run(2);
        Assert.True(ops.InShop);
        Assert.False(ops.HUD.hudPanel.activeSelf);
    }

    /// <summary>
    /// Shorthand for the saved player data that the shops charge and update.
    /// </summary>
    static PlayerData Data { get { return PlayerDataController.Instance.playerData; } }

    [Fact]
    public void AHealthKitRestoresFullHealthAndTheHospitalSellsKitsAndMaxHealthForCash()
    {
        ManagerOperations ops = City();
        var health = ops.player.GetComponent<CharacterHealthManager>();
        // 50 damage leaves the bar at 0.75, so full health is 200 here.
        health.ApplyDamage(50, DamageType.Weapon);
        Assert.Equal(0.75f, ops.HUD.healthBar.fillAmount);
        // A kit restores full health and takes the one kit the player starts with down to 0.
        ops.HUD.UseHealthKit();
        Assert.Equal(health.OriginalHealth, health.TotalHealth);
        Assert.Equal("0", ops.HUD.healthKits.text);

        EnterShop(ops, "HospitalTrigger");
        HospitalManager hospital = ops.hospitalManager;
        Assert.True(hospital.HospitalPanel.activeSelf);
        long cash = Data.GetPlayerCash();
        // The first package is selected on opening. It costs 500 and adds a kit to both counters.
        hospital.OnBuyPackage();
        Assert.Equal(cash - 500, Data.GetPlayerCash());
        Assert.Equal("1", ops.HUD.healthKits.text);
        Assert.Equal("1", hospital.healthKitsNo.text);

        float maxHealth = Data.GetPlayerMaxHealth();
        // Package 2 is refused at this balance: the state turns OUTOFCOINS and no cash is taken.
        hospital.OnClickPackage(2);
        hospital.OnBuyPackage();
        Assert.Equal(GameManager.GameState.OUTOFCOINS, GameManager.Instance.GetCurrentGameState());
        Assert.Equal(cash - 500, Data.GetPlayerCash());
        // The balance is set so that after package 2 it lands back on cash - 500. The purchase
        // raises max health by 50.
        Data.SetPlayerCash(3000);
        hospital.OnBuyPackage();
        Assert.Equal(maxHealth + 50, Data.GetPlayerMaxHealth());
        Assert.Equal(cash - 500, Data.GetPlayerCash());

        // Leaving hides the panel and brings back the HUD and the main camera.
        hospital.LeaveHospital();
        Assert.False(hospital.HospitalPanel.activeSelf);
        Assert.True(ops.HUD.hudPanel.activeSelf);
        Assert.True(ops.MainCamera.activeSelf);
        Assert.False(ops.InShop);

        EnterShop(ops, "HospitalTrigger"); // open again: the first item is shown, and bought
        hospital.OnBuyPackage();
        Assert.Equal(cash - 1000, Data.GetPlayerCash());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ABoughtGunTakesTheNextFreeSlotAndTheSwitchButtonReachesIt()
    {
        ManagerOperations ops = City();
        EnterShop(ops, "WeaponShopTrigger");
        WeaponBuyManager shop = ops.WeaponShopManager;
        Assert.True(shop.equippedBtn.gameObject.activeSelf);
        shop.OnClickGun(shop.gunsStats[1]);
        Assert.True(shop.buyBtn.gameObject.activeSelf);
        // The price shown for the selected gun is 2500, and buying it on the starting balance is
        // refused.
        Assert.Equal("2500", shop.gunPrice.text);
        shop.OnBuyWeapon();
        Assert.Equal(GameManager.GameState.OUTOFCOINS, GameManager.Instance.GetCurrentGameState());
        Assert.Equal(PlayerDataController.WEAPON_STATE.LOCKED, Data.WeaponsList[1].weaponState);

        Data.SetPlayerCash(2000);
        shop.OnBuyWeapon();
        Assert.Equal(500, Data.GetPlayerCash());
        Assert.Equal(PlayerDataController.WEAPON_STATE.EQUIPED, Data.WeaponsList[1].weaponState);
        Assert.True(shop.equippedBtn.gameObject.activeSelf);
        // The bought gun makes two equipped weapons.
        Assert.Equal(2, Data.totalEquippedWeapons);
        shop.LeaveWeaponsShop();
        Assert.True(ops.HUD.hudPanel.activeSelf);

        var weapons = ops.player.GetComponent<WeaponsHandler>();
        // Two switches reach the Uzi, shown with weapon sprite 1. One more switch shows sprite 9.
        ops.HUD.SwitchWeapon(true);
        ops.HUD.SwitchWeapon(true);
        Assert.Equal("Uzi", weapons.CurrentWeapon.name);
        Assert.Equal(ops.HUD.weaponSprites[1], ops.HUD.WeaponImage.sprite);
        ops.HUD.SwitchWeapon(true);
        Assert.Equal(ops.HUD.weaponSprites[9], ops.HUD.WeaponImage.sprite);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheBarberPreviewsStylesSellsThemForCashAndRestylesThePlayer()
    {
        ManagerOperations ops = City();
        EnterShop(ops, "BarberTrigger");
        BarberShopManager barber = ops.barberShopManager;
        Assert.True(barber.barberShopPanel.activeSelf);
        Assert.True(barber.hairstyleStats[0].tick.enabled);

        // Clicking a style only previews it on the barber's model. The saved style stays 0 until
        // DoIt buys it.
        barber.OnClickHairStyle(2);
        Assert.True(barber.hairStylesGO[2].activeSelf);
        Assert.False(barber.hairStylesGO[0].activeSelf);
        Assert.Equal(0, Data.GetPlayerHairStyle());
        barber.DoIt();
        Assert.Equal(2, Data.GetPlayerHairStyle());
        // After the haircut 400 is left, and the restyle shows on the player's own model.
        Assert.Equal(400, Data.GetPlayerCash());
        Assert.True(ops.player.hairStyles[2].activeSelf);
        Assert.False(ops.player.hairStyles[0].activeSelf);

        barber.OnClickBeardStyle(2);
        // The beard buys at 400, leaving 0, so the next hairstyle is refused and the hairstyle
        // stays 2.
        barber.DoIt();
        Assert.Equal(2, Data.GetPlayerBeardStyle());
        Assert.True(ops.player.beardStyles[2].activeSelf);
        barber.OnClickHairStyle(1);
        barber.DoIt();
        Assert.Equal(GameManager.GameState.OUTOFCOINS, GameManager.Instance.GetCurrentGameState());
        Assert.Equal(2, Data.GetPlayerHairStyle());
        Assert.Equal(0, Data.GetPlayerCash());

        barber.LeaveBarberShop();
        Assert.False(barber.barberShopPanel.activeSelf);
        Assert.True(ops.HUD.hudPanel.activeSelf);
        Assert.False(ops.InShop);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheRoadsideCarForSaleIsCancelledOrBoughtForCashAndThePlayerDrivesItAway()
    {
        ManagerOperations ops = City();
        GameObject car = GameObject.Find("CarForSale");
        GameObject sign = car.transform.Find("SaleSign").gameObject;
        // The sale sign opens the BuyVehicle popup with the car's name and price, and takes
        // control from the player until it closes.
        sign.SendMessage("OnTriggerEnter", ops.player.GetComponent<Collider>());
        var popup = UnityEngine.Object.FindObjectOfType<BuyVehicle>();
        Assert.Equal("Roadster", popup.carName.text);
        Assert.Equal("3000", popup.msgLabel.text);
        Assert.False(Constants.userCanControl);
        popup.OnCancel();
        // After cancelling, the popup is gone by the next frame and control is back.
        Host.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<BuyVehicle>());
        Assert.True(Constants.userCanControl);

        sign.SendMessage("OnTriggerEnter", ops.player.GetComponent<Collider>());
        popup = UnityEngine.Object.FindObjectOfType<BuyVehicle>();
        // A price of 3000 is refused while 1000 is held, and the balance stays as it was.
        popup.OnBuy();
        Assert.Equal(GameManager.GameState.OUTOFCOINS, GameManager.Instance.GetCurrentGameState());
        Assert.Equal(1000, Data.GetPlayerCash());
        Data.SetPlayerCash(2500);
        popup.OnBuy();
        Host.Run(2);
        Assert.Equal(500, Data.GetPlayerCash());
        Assert.Null(UnityEngine.Object.FindObjectOfType<BuyVehicle>());
        // Once bought, the CarForSale part is removed and the driver door is active, so the player
        // is put straight in to drive.
        Assert.Null(car.GetComponentInChildren<CarForSale>());
        Assert.True(car.transform.Find("DriverDoor").gameObject.activeSelf); // it opens to its owner now
        Assert.Equal(PersonMode.Drive, ops.player.personMode);
        Assert.Equal(car.transform, ops.player.transform.parent);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PedestriansTakeTheirPathAtAPathPointAndTrafficCarsDriveByTheirAI()
    {
        ManagerOperations ops = City();
        GameObject pedestrian = GameObject.Find("P0Man");
        // The pedestrian starts at least 50 units from the player.
        Assert.True(Vector3.Distance(pedestrian.transform.position, ops.player.transform.position) >= 50);
        var path = GameObject.Find("PedestrianPath").GetComponent<SWS.PathManager>();
        // Reaching the path's first waypoint turns on the pedestrian's behaviour tree and gives it
        // the path's points as TargetPoints.
        pedestrian.SendMessage("OnTriggerEnter", path.waypoints[0].GetComponent<Collider>());
        var tree = pedestrian.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();
        Assert.True(tree.enabled);
        Assert.Equal(path.GetPathPointsGameobjects(), tree.GetVariable("TargetPoints"));

        GameObject car = ops.trafficSpawner.transform.GetChild(0).gameObject;
        // The AI's steer and throttle go straight to VehicleControl, as 0.3 and 1 show.
        car.GetComponent<TSTrafficAI>().OnUpdateAI(0.3f, 0, 1, false);
        Assert.Equal(1, car.GetComponent<VehicleControl>().accelFwd);
        Assert.Equal(0.3f, car.GetComponent<VehicleControl>().steerAmount);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AThreatenedPedestrianCowersOrFleesAndThePoolPutsANewOneOnTheStreets()
    {
        ManagerOperations ops = City();
        var cowering = GameObject.Find("P0Man").GetComponent<HealthEnemy>();
        // With getScaredOnAttack set, a threatened pedestrian cowers: the Scared flag is set,
        // speed drops to 0 and its walking script is removed.
        cowering.getScaredOnAttack = true;
        cowering.Threatened_Status(true);
        Host.Step();
        Assert.True(cowering.GetComponent<Animator>().GetBool("Scared"));
        Assert.Equal(0, cowering.mAgent.speed);
        Assert.Null(cowering.GetComponent<PedistrianScript>());
        // The pool puts a second P0Man on the streets to replace the one cowering.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<HealthEnemy>().Count(h => h.name == "P0Man"));

        var fleeing = GameObject.Find("P1Lady").GetComponent<HealthEnemy>();
        // Placed 5 units from the player, the fleeing lady runs at speed 1 until she is past 5.5
        // units.
        fleeing.transform.position = ops.player.transform.position + new Vector3(5, 0, 0);
        fleeing.getScaredOnAttack = false;
        fleeing.Threatened_Status(true);
        Host.Run(1.5f);
        Assert.Equal(1, fleeing.mAgent.speed);
        Assert.True(Vector3.Distance(fleeing.transform.position, ops.player.transform.position) > 5.5f);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<HealthEnemy>().Count(h => h.name == "P1Lady"));
        // Three walking scripts remain after the two threatened pedestrians are replaced.
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<PedistrianScript>().Length);
        Assert.Empty(Host.Exceptions);
    }

    // The talk a player starts with the lady pedestrian he walks up to.
    static GameObject TalkToLady(ManagerOperations ops)
    {
        GameObject lady = GameObject.Find("P1Lady");
        lady.SendMessage("OnTriggerEnter", ops.player.GetComponent<Collider>());
        Assert.True(ops.HUD.startTalkBtn.activeSelf);
        ops.HUD.OnClickStartTalktoPedestrian();
        Assert.Equal("Hye, Lets go out for Lunch.", ops.HUD.DialogueText.text);
        Assert.True(ops.HUD.OfferDanceBtn.gameObject.activeSelf);
        Assert.False(ops.HUD.punchBtn.activeSelf);
        return lady;
    }

    [Fact]
    public void ALadyAskedOutAcceptsAndWalksAfterThePlayerOnThePedestrianToLunchTask()
    {
        ManagerOperations ops = City();
        GameObject lady = TalkToLady(ops);
        // Offering a drink is always accepted: the lunch task starts, and the lady is swapped for
        // a follower at her position.
        ops.HUD.OnClickOfferDrinkBtn();

        Assert.Equal("Ok, Let's Go.", ops.HUD.DialogueText.text);
        Assert.True(Constants.isTaskAssigned);
        Assert.Equal(TaskName.PedestrianToLunch, Constants.currentTask);
        Assert.True(UserPrefs.isWithPedistrian);
        Assert.False(lady.activeSelf);
        Assert.True(GameObject.Find("DrinkBarTrigger").activeSelf);
        GameObject follower = GameObject.Find("PedestrianFemale1");
        Assert.Equal(lady.transform.position, follower.transform.position);
        // With the player 10 units ahead, one second later the follower is between 1 and 9 units
        // from him.
        ops.player.transform.position = follower.transform.position + new Vector3(0, 0, 10);
        Host.Run(1);
        Assert.InRange(Vector3.Distance(follower.transform.position, ops.player.transform.position), 1, 9);
        Host.Run(1); // the talk closes 2 s after her answer
        Assert.True(ops.HUD.punchBtn.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AskedToDanceTheLadyAcceptsOrDeclinesAndADeclinedTalkEnds()
    {
        ManagerOperations ops = City();
        GameObject lady = TalkToLady(ops);
        ops.HUD.OnClickOfferDanceBtn();
        // The reply to a dance offer may go either way, so the test branches on the text shown.
        bool accepted = ops.HUD.DialogueText.text == "Ok, Let's Go.";
        if (!accepted) Assert.Equal("Sorry, I am getting late from work!", ops.HUD.DialogueText.text);
        Host.Run(2.5f);
        // 2.5 s later the talk is closed, a task runs only if she accepted, and she stays on the
        // street only if she declined.
        Assert.Equal(accepted, Constants.isTaskAssigned);
        Assert.Equal(!accepted, lady.activeSelf);
        Assert.False(ops.HUD.DialogueText.gameObject.activeSelf);
        Assert.All(ops.HUD.OldControls.Concat(ops.HUD.NewControls), c => Assert.False(c.activeSelf)); // on foot, as before the talk
        // Afterwards she can't be talked to again.
        Assert.False(lady.GetComponent<PedestrianTalkTrigger>().canTalk);
        Assert.Empty(Host.Exceptions);
    }
}
