/*
 * Exercises combat and police behaviour in the loaded city scene through the entry points the game
 * uses: HUD button handlers, SendMessage calls that deliver trigger, collision and animation-event
 * messages directly, and direct damage calls. Each test builds a fresh city with CityTests.City,
 * places actors relative to the player, advances time with Host.Run or Host.Step, then checks the
 * aim handler, health components, the police station, HUD sprites and the game manager.
 * PedestrianAhead and KillPedestrians are shared setup steps, and the kill helper is what raises
 * the wanted stars in the police tests. Most tests end by asserting Host.Exceptions is empty, so
 * an exception during the simulated frames fails a test even when the visible assertions pass.
 */
using UnityEngine;
using WelviRa;
using Xunit;

public class FightAndPoliceTests : GameTest
{
    // A pedestrian who cowers when hit, a few steps ahead of the player, registered with the aim once it has been seen.
    static HealthEnemy PedestrianAhead(ManagerOperations ops, float distance)
    {
        // P0Man is the pedestrian used throughout; getScaredOnAttack is forced on so the result
        // does not depend on the scene's setting.
        var pedestrian = GameObject.Find("P0Man").GetComponent<HealthEnemy>();
        pedestrian.getScaredOnAttack = true;
        // Adding the player's forward vector times distance puts him straight in front, e.g.
        // distance 3 gives a point 3 units ahead.
        pedestrian.transform.position = ops.player.transform.position + ops.player.transform.forward * distance;
        // The 2.5 s wait gives the aim time to pick up the newly seen target, since callers assert
        // the lock right after returning.
        Host.Run(2.5f);
        return pedestrian;
    }

    [Fact]
    public void OnFootTheAimLocksOnAPedestrianPunchesKillHimAndHisCashRaisesTheBalance()
    {
        ManagerOperations ops = CityTests.City();
        HealthEnemy pedestrian = PedestrianAhead(ops, 3);
        Assert.True(AimHandler.instance.isAimLocked);
        Assert.Equal(pedestrian.GetComponent<AimTarget>(), AimHandler.instance.aimTarget);
        Assert.True(AimHandler.instance.lockAim.gameObject.activeSelf);

        // At most six punches, stopping as soon as he dies; the assertion after the loop checks
        // that six were enough.
        for (int punch = 0; punch < 6 && pedestrian.isAlive; punch++)
        {
            ops.HUD.OnClickPunch();
            // 1.1 s lets the attack start before its Attack flag is read from the player's
            // Animator.
            Host.Run(1.1f);
            Assert.Equal(true, ops.player.GetComponent<Animator>().GetBool("Attack"));
            ops.player.gameObject.SendMessage("MeleeDamageEnemy", 0); // the punch clip's event
            // Releasing the button makes each pass a fresh click.
            ops.HUD.OnDeSelectPunch();
        }
        Assert.False(pedestrian.isAlive);
        // Cash is read before the wait so the final check isolates the pickup's value.
        long cash = PlayerDataController.Instance.playerData.GetPlayerCash();
        // The 4.6 s wait lets the dead pedestrian's cash pickup appear, which is then found by its
        // clone name.
        Host.Run(4.6f);
        GameObject pickup = GameObject.Find("CashPickup(Clone)");
        int value = pickup.GetComponent<PickupItem>().value;
        // OnTriggerEnter with the player's collider collects the pickup without moving the player
        // onto it.
        pickup.SendMessage("OnTriggerEnter", ops.player.GetComponent<Collider>());
        // The value must lie in 200..299 inclusive and the balance rise by exactly that much, e.g.
        // 1000 plus 250 gives 1250; the collected pickup is then inactive.
        Assert.InRange(value, 200, 299);
        Assert.Equal(cash + value, PlayerDataController.Instance.playerData.GetPlayerCash());
        Assert.False(pickup.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void GettingIntoACarAsTheLockedTargetGoesHidesBothCrosshairs()
    {
        ManagerOperations ops = CityTests.City();
        HealthEnemy pedestrian = PedestrianAhead(ops, 3);
        Assert.True(AimHandler.instance.isAimLocked);
        // The locked pedestrian is deactivated just before the player gets in.
        pedestrian.gameObject.SetActive(false);
        // The driver door trigger is delivered directly, then the sit toggle seats the player.
        ops.player.SendMessage("OnTriggerEnter", GameObject.Find("PlayerCar").transform.Find("DriverDoor").GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        // One step must be enough for both the primary and the lock crosshair to be hidden.
        Host.Step();
        Assert.False(AimHandler.instance.primaryAim.gameObject.activeSelf);
        Assert.False(AimHandler.instance.lockAim.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnAimStartedBeforeThePlayerExistsLocksOnAPedestrianOnceHeDoes()
    {
        ManagerOperations ops = CityTests.City();
        PersonController player = ops.player;
        AimHandler first = AimHandler.instance;
        // The scene's handler is disabled and the player reference cleared, so the new AimHandler
        // below starts with no player.
        first.enabled = false;
        ops.player = null;
        var aim = new GameObject("Aim").AddComponent<AimHandler>();
        // The new handler reuses the scene's crosshair objects and gets an empty target list, so
        // only later registrations reach it.
        aim.primaryAim = first.primaryAim;
        aim.lockAim = first.lockAim;
        aim.allPedestrians = new System.Collections.Generic.List<AimTarget>();
        // Two steps run the handler's start-up while ops.player is null.
        Host.Step(2);
        ops.player = player;
        var pedestrian = GameObject.Find("P0Man");
        // Six ahead and two to the right keeps him in front of the player but off the exact
        // forward line.
        pedestrian.transform.position = player.transform.position + player.transform.forward * 6 + player.transform.right * 2;
        pedestrian.SetActive(false);
        pedestrian.SetActive(true); // registers with the new aim a second later
        Host.Run(2.5f);
        // The check is on the new handler's aimTarget.
        Assert.Equal(pedestrian.GetComponent<AimTarget>(), aim.aimTarget);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheSwitchButtonDrawsThePistolWhoseShotsHurtTheLockedCopAndWreckTheTrafficCarOnce()
    {
        ManagerOperations ops = CityTests.City();
        // From the starting fists, SwitchWeapon(true) must draw the pistol, show its mesh, and
        // swap both the weapon image and the fight-button sprite.
        ops.HUD.SwitchWeapon(true);
        var weapons = ops.player.GetComponent<WeaponsHandler>();
        Assert.Equal("Pistol", weapons.CurrentWeapon.name);
        Assert.True(weapons.CurrentWeapon.weaponMesh.activeSelf);
        Assert.Equal(ops.HUD.weaponSprites[0], ops.HUD.WeaponImage.sprite);
        Assert.Equal(ops.HUD.fightImages[1], ops.HUD.fightBtn.sprite);
        ops.HUD.SwitchWeapon(false); // back to the fists, and on again
        // Going back hides the pistol mesh at allWeapons[0] and shows sprite 9 of the HUD's weapon
        // list.
        Assert.False(weapons.allWeapons[0].weaponMesh.activeSelf);
        Assert.Equal(ops.HUD.weaponSprites[9], ops.HUD.WeaponImage.sprite);
        ops.HUD.SwitchWeapon(true);

        // ahead, six units in front of the player, places first the cop and later the car.
        Vector3 ahead = ops.player.transform.position + ops.player.transform.forward * 6;
        var cop = ops.CopsPool.Instantiate(ahead, Quaternion.identity).GetComponent<CharacterHealthManager>();
        Host.Run(2.5f);
        Assert.Equal(cop.GetComponent<AimTarget>(), AimHandler.instance.aimTarget);
        // With the pistol drawn the punch button fires; one second covers a shot.
        ops.HUD.OnClickPunch();
        Host.Run(1);
        ops.HUD.OnDeSelectPunch();
        // One shot costs 10 health, e.g. 100 down to 90, and it alerts the cop.
        Assert.Equal(cop.OriginalHealth - 10, cop.TotalHealth);
        Assert.True(cop.GetComponent<CharacterAIControl>().isAlerted);

        // Returning the cop to the pool lets the aim move on to the car placed at the same spot.
        ops.CopsPool.DestroyObject(cop.gameObject);
        // The traffic spawner's first child serves as the traffic car in several tests here.
        var car = ops.trafficSpawner.transform.GetChild(0).GetComponent<iTsVehicleHealth>();
        car.transform.position = ahead;
        Host.Run(2.5f);
        ops.HUD.OnClickPunch();
        Host.Run(1);
        // The car loses the same 10 per shot as the cop.
        Assert.Equal(car.maxHealth - 10, car.currHealth);

        car.currHealth = 10; // the next shot wrecks it, once (a shot every 1.3 s); no one else in sight to aim at then
        // FindAll keeps every registered target except the car's own AimTarget.
        foreach (AimTarget other in AimHandler.instance.allPedestrians.FindAll(t => t != car.GetComponent<AimTarget>()))
            other.gameObject.SetActive(false);
        // The last shot was 1 s ago; another 0.5 s makes 1.5 s, past the 1.3 s interval, so the
        // next press fires.
        Host.Run(0.5f);
        ops.HUD.OnClickPunch();
        Host.Run(1.5f);
        // The wreck deactivates the car and spawns an Explosion clone.
        Assert.False(car.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        ops.HUD.OnClickPunch();
        Host.Run(1.5f); // the first explosion is over (2 s), and the shot at the wreck makes none
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AHelicopterMissileFliesToTheAimAndItsBlastWrecksACarAndHurtsThoseNearby()
    {
        ManagerOperations ops = CityTests.City();
        GameObject heli = GameObject.Find("Helicopter");
        // The helicopter's own collider is delivered as the trigger for boarding.
        ops.player.SendMessage("OnTriggerEnter", heli.GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        // The helicopter is marked airborne before the missile is fired.
        heli.GetComponent<HelicopterController>().IsOnGround = false;
        // A virtual button named Missile is registered with CnInputManager and held pressed, as
        // the on-screen control would be.
        var missile = new CnControls.VirtualButton("Missile");
        CnControls.CnInputManager.RegisterVirtualButton(missile);
        missile.Press();
        Host.Step(2);

        var rocket = GameObject.Find("Rocket(Clone)").GetComponent<RocketBehavior>();
        // The rocket must start 0.1 to 5 units from RightWing, i.e. it launches from the wing.
        Assert.InRange(Vector3.Distance(heli.transform.Find("RightWing").position, rocket.transform.position), 0.1f, 5);
        var car = ops.trafficSpawner.transform.GetChild(0).GetComponent<iTsVehicleHealth>();
        // The car 2 units along z and the lady 3 units along x from TargetPosition both sit inside
        // the blast.
        car.transform.position = rocket.TargetPosition + new Vector3(0, 0, 2);
        var pedestrian = GameObject.Find("P1Lady").GetComponent<HealthEnemy>();
        pedestrian.transform.position = rocket.TargetPosition + new Vector3(3, 0, 0);
        Host.Run(3);
        // After 3 s the rocket must sit exactly at TargetPosition.
        Assert.Equal(rocket.TargetPosition, rocket.transform.position);
        // The collision is delivered directly with one contact at the rocket's position.
        rocket.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { point = rocket.transform.position } } });

        // The explosion appears at the contact point.
        Assert.Equal(rocket.transform.position, GameObject.Find("Explosion(Clone)").transform.position);
        Assert.False(car.gameObject.activeSelf);
        Assert.False(pedestrian.isAlive); // 70 for each of her two colliders
        // The player, in the helicopter, takes no blast damage.
        Assert.Equal(ops.player.GetComponent<CharacterHealthManager>().OriginalHealth, ops.player.GetComponent<CharacterHealthManager>().TotalHealth);
        // Ten more steps and the rocket itself is deactivated.
        Host.Step(10);
        Assert.False(rocket.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AFastCarRunsDownAPedestrianButNotOneWhoNeverDies()
    {
        ManagerOperations ops = CityTests.City();
        GameObject car = ops.trafficSpawner.transform.GetChild(0).gameObject;
        // 10 units per second along z makes the car fast; the same Collision carries the car and
        // its rigidbody to both pedestrians.
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        var hit = new Collision { gameObject = car, rigidbody = car.GetComponent<Rigidbody>() };
        var man = GameObject.Find("P0Man").GetComponent<HealthEnemy>();
        var lady = GameObject.Find("P1Lady").GetComponent<HealthEnemy>();
        // neverDie is what keeps the lady alive through the same hit.
        lady.neverDie = true;
        man.SendMessage("OnCollisionEnter", hit);
        lady.SendMessage("OnCollisionEnter", hit);
        Host.Step();
        Assert.False(man.isAlive);
        // man == null uses Unity's overloaded equality, which is true once the component has been
        // destroyed.
        Assert.True(man == null);
        Assert.True(lady.isAlive);
        // Her health stays at 100, so the hit does her no damage at all, and she stays active.
        Assert.Equal(100, lady.health);
        Assert.True(lady.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Kills up to count of the two named pedestrians in order, each with 100 damage from the
    /// player: 1 kills P0Man only, 2 both, 0 none.
    /// </summary>
    static void KillPedestrians(ManagerOperations ops, int count)
    {
        foreach (string name in new[] { "P0Man", "P1Lady" })
            if (count-- > 0) GameObject.Find(name).GetComponent<HealthEnemy>().ApplyDamage(ops.player.gameObject, 100, 0);
    }

    [Fact]
    public void KillingPeopleRaisesWantedStarsAndSendsPoliceWhoGiveUpWhenThePlayerGetsFarAway()
    {
        ManagerOperations ops = CityTests.City();
        PoliceStation police = PoliceStation.instance;
        // Two kills on foot alert the police and turn only the first star yellow.
        KillPedestrians(ops, 2);
        Host.Step();
        Assert.True(police.IsPoliceAlerted);
        Assert.Equal(ops.HUD.YellowImage, ops.HUD.Stars[0].sprite);
        Assert.Equal(ops.HUD.NormalImage, ops.HUD.Stars[1].sprite);
        // Exactly one police car follows, placed at one of two points 120 units out, (120,0,0) or
        // (0,0,-120).
        GameObject policeCar = Assert.Single(police.objectsFollowing);
        Assert.Contains(policeCar.transform.position, new[] { new Vector3(120, 0, 0), new Vector3(0, 0, -120) });
        Assert.True(policeCar.activeSelf);

        // At x = -200 the player is far from the chase; two steps later the alert ends, the car is
        // deactivated and the first star clears.
        ops.player.transform.position = new Vector3(-200, 0, 0);
        Host.Step(2);
        Assert.False(police.IsPoliceAlerted);
        Assert.Empty(police.objectsFollowing);
        Assert.False(policeCar.activeSelf);
        Assert.Equal(ops.HUD.NormalImage, ops.HUD.Stars[0].sprite);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AtThreeStarsThePoliceHelicopterJoinsAndEnteringAShopShakesThePoliceOff()
    {
        ManagerOperations ops = CityTests.City();
        PoliceStation police = PoliceStation.instance;
        // The same two kills made from the tank must turn every star yellow.
        ops.player.SendMessage("OnTriggerEnter", GameObject.Find("Tank").GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        KillPedestrians(ops, 2);
        Host.Run(1);
        Assert.All(ops.HUD.Stars, star => Assert.Equal(ops.HUD.YellowImage, star.sprite));
        // The police helicopter is activated, added to objectsFollowing and given the player's
        // transform as Target.
        FlightAITest helicopter = police.helicopter;
        Assert.True(helicopter.gameObject.activeSelf);
        Assert.Contains(helicopter.gameObject, police.objectsFollowing);
        Assert.Equal(ops.player.transform, helicopter.Target);

        // The player leaves the tank, reaches the hospital trigger and StartActivity enters the
        // shop.
        ops.HUD.ToggleSitButton();
        GameObject.Find("HospitalTrigger").SendMessage("OnTriggerEnter", ops.player.GetComponent<Collider>());
        ops.HUD.StartActivity();
        Host.Run(2);
        // Entering clears the alert, deactivates the helicopter and resets the stars.
        Assert.False(police.IsPoliceAlerted);
        Assert.False(helicopter.gameObject.activeSelf);
        Assert.Equal(ops.HUD.NormalImage, ops.HUD.Stars[2].sprite);
        // Its gun has no WeaponsHandler (FlightAITest fires it with none): Weapon.Fire throws after each shot.
        Assert.All(Host.Exceptions, e => Assert.Contains("Weapon.Fire", e.StackTrace));
    }

    [Fact]
    public void APoliceCarThatCatchesUpSendsOutCopsAndStayingSlowBesideItForThreeSecondsBustsThePlayer()
    {
        ManagerOperations ops = CityTests.City();
        GameObject car = GameObject.Find("PlayerCar");
        ops.player.SendMessage("OnTriggerEnter", car.transform.Find("DriverDoor").GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        // Two seconds seated in the car before the kills.
        Host.Run(2);
        KillPedestrians(ops, 2);
        Host.Step();
        GameObject policeCar = PoliceStation.instance.objectsFollowing[0];
        // The chasing car's SmartAICar2_3 targets only the player's transform, and its
        // PoliceLights are on.
        Assert.Equal(new[] { ops.player.transform }, policeCar.GetComponent<SmartAICar2_3>().targets);
        Assert.True(policeCar.GetComponent<PoliceLights>().enabled);

        // 4 units beside the player's car.
        policeCar.transform.position = car.transform.position + new Vector3(4, 0, 0);
        // Still GAMEPLAY at 2.9 s but BUSTED by 3.1 s, which pins the three-second bust timer
        // between the two checks.
        Host.Run(2.9f);
        Assert.Equal(GameManager.GameState.GAMEPLAY, GameManager.Instance.GetCurrentGameState());
        Host.Run(0.2f);
        Assert.Equal(GameManager.GameState.BUSTED, GameManager.Instance.GetCurrentGameState());
        // After the bust the car's cops join objectsFollowing: the car plus two cops makes 3.
        Host.Run(2.5f);
        Assert.Equal(3, PoliceStation.instance.objectsFollowing.Count);
        var cop = PoliceStation.instance.objectsFollowing[1].GetComponent<CharacterAIControl>();
        // The cop stands exactly at the car's Cop1 point and targets the player.
        Assert.Equal(policeCar.transform.Find("Cop1").position, cop.transform.position);
        Assert.Equal(ops.player.transform, cop.targetTransform);

        var chase = policeCar.GetComponent<CarChaseBehaviour>();
        chase.DestroyCar(); // back in the pool, behind the other car: sent out again, its cops are aboard and it sets off
        PoliceStation.instance.PoliceCars.Instantiate(Vector3.zero, Quaternion.identity);
        // The first Instantiate takes another pooled car, so the second must return the destroyed
        // one; Assert.Same checks it is the very object.
        Assert.Same(policeCar, PoliceStation.instance.PoliceCars.Instantiate(Vector3.zero, Quaternion.identity));
        // One step later its Driver and Rider are active again and its SmartAICar2_3 is enabled.
        Host.Step();
        Assert.True(chase.Driver.activeSelf && chase.Rider.activeSelf);
        Assert.True(policeCar.GetComponent<SmartAICar2_3>().enabled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void APoliceCarDrivenByFollowInputReleasesItsBodyToChaseAndHoldsItOnArrival()
    {
        ManagerOperations ops = CityTests.City();
        GameObject prefab = PoliceStation.instance.PoliceCars.ObjectToPool;
        // The pool's prefab is edited directly, so the car made from it follows input and starts
        // kinematic.
        prefab.GetComponent<CarChaseBehaviour>().AIControllerMode = Mode.VEHICLE_FOLLOW_INPUT;
        prefab.GetComponent<Rigidbody>().isKinematic = true;
        // Created 30 units away on x, then moved to 3 units, the two distances this test compares.
        GameObject car = Object.Instantiate(prefab, ops.player.transform.position + new Vector3(30, 0, 0), Quaternion.identity);
        car.SetActive(true);
        Host.Step(2);
        Assert.Equal(ops.player.transform, car.GetComponent<VehicleFollowInput>().targetTransform);
        // While following the player the body is released to physics.
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);

        car.transform.position = ops.player.transform.position + new Vector3(3, 0, 0);
        Host.Step(2);
        // At 3 units it counts as ARRIVED and the body is made kinematic again.
        Assert.Equal(CarStates.ARRIVED, car.GetComponent<CarChaseBehaviour>().CurrentCarState);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void APoliceCarSentWhileThePlayerWalksBustsHimOnceHeSitsInACar()
    {
        ManagerOperations ops = CityTests.City();
        // The kills happen while the player walks; the police car is taken from objectsFollowing
        // before he gets in.
        KillPedestrians(ops, 2);
        Host.Step();
        GameObject policeCar = PoliceStation.instance.objectsFollowing[0];
        GameObject car = GameObject.Find("PlayerCar");
        ops.player.SendMessage("OnTriggerEnter", car.transform.Find("DriverDoor").GetComponent<Collider>());
        ops.HUD.ToggleSitButton();
        Host.Run(2);
        policeCar.transform.position = car.transform.position + new Vector3(4, 0, 0);
        // 3.1 s beside the car is past three seconds, so the car sent during the walk still busts
        // him once seated.
        Host.Run(3.1f);
        Assert.Equal(GameManager.GameState.BUSTED, GameManager.Instance.GetCurrentGameState());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EachChaseRecallsTheCopsOnFootOnceThePlayerIsHalfWayToGettingAway()
    {
        ManagerOperations ops = CityTests.City();
        PoliceStation police = PoliceStation.instance;
        Vector3 start = ops.player.transform.position;
        var car = ops.trafficSpawner.transform.GetChild(0).GetComponent<iTsVehicleHealth>();
        KillPedestrians(ops, 2);
        // Two chases in a row, the second started by wrecking the traffic car with 1000 damage,
        // check that the recall happens each time.
        for (int chase = 0; chase < 2; chase++)
        {
            if (chase == 1) car.TakeDamage(1000); // a wreck starts the second chase
            Host.Step();
            Assert.True(police.IsPoliceAlerted);
            // A pooled cop is spawned at the start point and added to objectsFollowing by hand.
            GameObject cop = ops.CopsPool.Instantiate(start, Quaternion.identity);
            police.objectsFollowing.Add(cop); // out of his car, after the player
            // -80 is half of -160: there the cop on foot must be deactivated, and at -160 the
            // alert ends.
            ops.player.transform.position = start + new Vector3(-80, 0, 0);
            Host.Step(2);
            Assert.False(cop.activeSelf);
            ops.player.transform.position = start + new Vector3(-160, 0, 0);
            Host.Step(2);
            Assert.False(police.IsPoliceAlerted);
            // The player returns to the start so the next chase begins near the police.
            ops.player.transform.position = start;
        }
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AKillFarFromEveryPoliceSignalSendsNoneAndLeavesTheNextCallOpen()
    {
        ManagerOperations ops = CityTests.City();
        Vector3 start = ops.player.transform.position;
        // At x = -200, far from every police signal, the two kills alert no one.
        ops.player.transform.position = new Vector3(-200, 0, 0);
        KillPedestrians(ops, 2);
        Host.Step();
        Assert.False(PoliceStation.instance.IsPoliceAlerted);
        ops.player.transform.position = start;
        // A wreck back at the start then alerts the police and sends exactly one car, showing the
        // earlier kill left no call pending.
        ops.trafficSpawner.transform.GetChild(0).GetComponent<iTsVehicleHealth>().TakeDamage(1000);
        Host.Step();
        Assert.True(PoliceStation.instance.IsPoliceAlerted);
        Assert.Single(PoliceStation.instance.objectsFollowing);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AGangsterThePlayerComesNearChasesAndPunchesHimAndACopShootsHim()
    {
        ManagerOperations ops = CityTests.City();
        GameObject gangster = GameObject.Find("P2Gangster");
        // 4.5 units in front is near enough to provoke him; after 2 s he must be within 2.7 units,
        // attacking in melee.
        gangster.transform.position = ops.player.transform.position + new Vector3(0, 0, 4.5f);
        Host.Run(2);
        Assert.Equal(CharacterAction.performingAction, gangster.GetComponent<GangsterBehavior>().charAction);
        Assert.InRange(Vector3.Distance(gangster.transform.position, ops.player.transform.position), 0, 2.7f);
        Animator gangsterAnim = gangster.GetComponent<Animator>();
        Assert.True(gangsterAnim.GetBool("Attack") && gangsterAnim.GetBool("isMeleeFight"));
        // The aim locks on the gangster as well.
        Assert.Equal(gangster.GetComponent<AimTarget>(), AimHandler.instance.aimTarget);
        ops.player.SendMessage("MeleeDamageEnemy", 0); // the player's punch makes him drop his guard
        Assert.False(gangsterAnim.GetBool("isMeleeFight"));

        var health = ops.player.GetComponent<CharacterHealthManager>();
        // A cop 5 units to the side must take aim and wound the player, and the HUD health bar
        // must equal TotalHealth / OriginalHealth.
        GameObject cop = ops.CopsPool.Instantiate(ops.player.transform.position + new Vector3(5, 0, 0), Quaternion.identity);
        Host.Run(2);
        Assert.True(cop.GetComponent<Animator>().GetBool("isAim"));
        Assert.True(health.TotalHealth < health.OriginalHealth);
        Assert.Equal(health.TotalHealth / health.OriginalHealth, ops.HUD.healthBar.fillAmount);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void APunchWhileACopTurnsToFireCancelsTheShot()
    {
        ManagerOperations ops = CityTests.City();
        var health = ops.player.GetComponent<CharacterHealthManager>();
        GameObject cop = ops.CopsPool.Instantiate(ops.player.transform.position + new Vector3(3, 0, 0), Quaternion.identity);
        cop.GetComponent<CharacterAIControl>().enabled = false; // he fires once, side-on to the player
        var weapons = cop.GetComponent<WeaponsHandler>();
        // The shot is started by hand; three steps put it in progress before the cop is hit.
        weapons.OnFireButtonPressed();
        Host.Step(3);
        // 20 melee damage during the shot cancels it: the player keeps full health and
        // isProcessing ends false.
        cop.GetComponent<CharacterHealthManager>().ApplyDamage(20, DamageType.Melee);
        Host.Run(2);
        Assert.Equal(health.OriginalHealth, health.TotalHealth);
        Assert.False(weapons.isProcessing);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ACopAndAGangsterWithAGunOpenFireFromFifteenMetres()
    {
        ManagerOperations ops = CityTests.City();
        var health = ops.player.GetComponent<CharacterHealthManager>();
        GameObject gangster = GameObject.Find("P2Gangster");
        // The gangster is set to shoot and given a copy of the cop prefab's Pistol as his only
        // weapon.
        gangster.GetComponent<HealthEnemy>().willShoot = true;
        GameObject pistol = Object.Instantiate(ops.CopsPool.ObjectToPool.transform.Find("Pistol").gameObject, gangster.transform);
        gangster.GetComponent<WeaponsHandler>().allWeapons = new[] { pistol.GetComponent<Weapon>() };
        gangster.transform.position = ops.player.transform.position + new Vector3(0, 0, 4.5f);
        Host.Step(); // he turns gangster when the player comes near, then steps back
        // Both stand 15 units away, the gangster along z and the cop along x.
        gangster.transform.position = ops.player.transform.position + new Vector3(0, 0, 15);
        GameObject cop = ops.CopsPool.Instantiate(ops.player.transform.position + new Vector3(15, 0, 0), Quaternion.identity);
        Host.Run(1.5f); // a shot takes 1 s; neither has come within 10 m by then
        // Both must be performing an action with isAim set, and the player must already have lost
        // health.
        Assert.Equal(CharacterAction.performingAction, cop.GetComponent<CharacterAIControl>().charAction);
        Assert.True(cop.GetComponent<Animator>().GetBool("isAim"));
        Assert.Equal(CharacterAction.performingAction, gangster.GetComponent<GangsterBehavior>().charAction);
        Assert.True(gangster.GetComponent<Animator>().GetBool("isAim"));
        Assert.True(health.TotalHealth < health.OriginalHealth);
        Assert.Empty(Host.Exceptions);
    }
}
