// The city scene "WelviRa 1": what its scripts reach, made with the game's own classes; art is blank placeholders.
using System.Collections.Generic;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using WelviRa;

public static partial class Scenes
{
    /// <summary>
    /// Builds the city in a fixed order: managers, camera, player, HUD and controls, then
    /// ManagerOperations with its pools, shops and police, then pedestrians, missions, places and
    /// doors. Later steps read earlier ones. Missions hands ops.HUD to the gun puzzle, so ops.HUD
    /// must be set first, and Arrival takes the HUD at the end.
    /// </summary>
    public static void BuildCity()
    {
        // The managers live on PlayerDataController's object, which the game keeps; the city is also loadable alone.
        if (!GameManager.Instance) BuildManagers();
        // MenuManager starts with an empty menu list, and the EventSystem is created next to it.
        new GameObject("MenuManager").AddComponent<MenuManager>().menus = new GameObject[0];
        new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
        // The pickups manager is kept in a local so ManagerOperations can take it later. Its sound
        // is a clip object named "pickup".
        var pickups = new GameObject("PickupsManager").AddComponent<PickupsManager>();
        pickups.pickupSound = Art<AudioClip>("pickup");
        new GameObject("GangsterManager").AddComponent<GangsterManager>();
        // Prefab stand-ins: children of an inactive holder sleep until a script clones them.
        GameObject prefabs = Node("Prefabs", null, false);

        // The city camera starts 3 up and 5 back from the origin. It carries the third-person
        // camera, EVP's vehicle camera (disabled at first) and CameraController.
        GameObject camera = Node("Main Camera", null, true, "MainCamera");
        camera.transform.position = new Vector3(0, 3, -5);
        camera.AddComponent<Camera>();
        camera.AddComponent<vThirdPersonCamera>().defaultDistance = 3.3f;
        camera.AddComponent<EVP.VehicleCameraController>().enabled = false;
        var cameraControl = camera.AddComponent<CameraController>();
        // The three value sets pull back and up step by step: on foot 4 back and 2 up, in a car 7
        // back and 3 up, and the round view 10 back and 4 up with slower damping of 2.
        cameraControl.cameraValuesForPerson = new CameraValues { camDistanceFromTarget = 4, camHeightAboveTarget = 2, lookAtPointHeightAboveTarget = 1.5f, damping = 5 };
        cameraControl.cameraValuesForCar = new CameraValues { camDistanceFromTarget = 7, camHeightAboveTarget = 3, lookAtPointHeightAboveTarget = 1, damping = 5 };
        cameraControl.cameraValuesForRoundView = new CameraValues { camDistanceFromTarget = 10, camHeightAboveTarget = 4, lookAtPointHeightAboveTarget = 1, damping = 2 };
        // The person-to-car switch takes the car's values.
        cameraControl.cameraValuesFromPersonToCar = cameraControl.cameraValuesForCar;

        // The armed player is tagged "Player" at the scene root. Both camera scripts follow its
        // transform, and CameraController also takes its Rigidbody.
        PersonController player = Person("Player", null, "Player", true);
        cameraControl.targetToFollow = player.transform;
        cameraControl.targetRigidBody = player.GetComponent<Rigidbody>();
        camera.GetComponent<vThirdPersonCamera>().SetTarget(player.transform);

        HUDMenuEventListner hud = Hud();
        // The joystick and the touchpad are root nodes, each with an inactive "Hint" child.
        GameObject joystick = Node("Joystick");
        joystick.AddComponent<SimpleJoystick>();
        Ui<Image>("Base", joystick.transform);
        Ui<Image>("Stick", joystick.transform);
        Ui<Image>("Hint", joystick.transform, false);
        GameObject touchpad = Node("Touchpad");
        touchpad.AddComponent<Touchpad>();
        Ui<Image>("Hint", touchpad.transform, false);
        // On the player (WeaponsHandler reaches the player's own WeaponsHandler through it); its crosshairs on a canvas.
        var aim = player.gameObject.AddComponent<AimHandler>();
        Transform crosshairs = Node("Crosshairs").transform;
        crosshairs.position = new Vector3(640, 360, 0); // a screen canvas, centred on the 1280x720 screen
        // primaryAim uses the RectTransform that Ui added. The lock aim starts hidden, and the
        // pedestrian list starts empty.
        aim.primaryAim = Ui<Image>("PrimaryAim", crosshairs).rectTransform;
        aim.lockAim = Ui<Image>("LockAim", crosshairs, false).rectTransform;
        aim.allPedestrians = new List<AimTarget>();

        // The mini map shows at start and the full map stays hidden.
        GameObject map = Node("Map");
        var mapHandler = map.AddComponent<Map.MapHandler>();
        mapHandler.miniMap = Node("MiniMap", map.transform);
        mapHandler.fullMap = Node("FullMap", map.transform, false);
        Node("Signal", map.transform).AddComponent<Map.MapSignalManager>();

        // The fade is built here instead of through Fade() so it can also take a splash sprite;
        // its other steps match Fade().
        var fade = Node("Fade").AddComponent<FadeInFadeOut>();
        fade.splashSprite = Art("splash");
        fade.loading = Node("Loading", fade.transform, false);
        fade.fillBar = Ui<Image>("Fill", fade.loading.transform);
        fade.deletableObjsOnSceneChange = new GameObject[0];
        // The task timer's Time text sits in an inactive "Frame".
        var timer = Node("TaskTimer").AddComponent<GTT_TimeHandler>();
        timer.timeText = Ui<Text>("Time", Node("Frame", timer.transform, false).transform);

        // ManagerOperations holds the shared pieces: the HUD, joystick, map and player, then each
        // pool, the shop managers and the spawners.
        var ops = Node("ManagerOperations").AddComponent<ManagerOperations>();
        ops.HUD = hud;
        ops.joystick = joystick;
        ops.Map = map;
        ops.player = player;
        // Each pool's prefab here lives under the inactive "Prefabs" holder, so the originals stay
        // asleep. Pool names each pool after its prefab and sizes it 2.
        ops.MuzzleObjects = Pool("Muzzle", ops.transform, Node("Muzzle", prefabs.transform, false));
        GameObject shell = Node("Shell", prefabs.transform, false);
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<ShellBehavior>();
        ops.BulletShell = Pool("Shell", ops.transform, shell);
        GameObject rocket = Node("Rocket", prefabs.transform, false);
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<SphereCollider>();
        // Rockets get a Rigidbody and a sphere collider, with a force speed of 40.
        rocket.AddComponent<RocketBehavior>().RocketForceSpeed = 40;
        ops.RocketsPool = Pool("Rocket", ops.transform, rocket);
        // The cop pool takes its prefab from Cop(), which builds the cop inactive.
        ops.CopsPool = Pool("Cop", ops.transform, Cop(prefabs.transform));
        GameObject cash = Node("CashPickup", prefabs.transform, false);
        cash.AddComponent<BoxCollider>().isTrigger = true;
        cash.AddComponent<PickupItem>().pickupType = PickupsManager.Type.CASH;
        ops.cashPickupPool = Pool("CashPickup", ops.transform, cash);
        GameObject explosion = Node("Explosion", prefabs.transform, false);
        explosion.AddComponent<AutoDestroyInPool>();
        ops.ExplosionPool = Pool("Explosion", ops.transform, explosion);
        GameObject driver = Node("Driver", prefabs.transform, false);
        driver.AddComponent<Animator>();
        ops.DriversPool = Pool("Driver", ops.transform, driver);
        ops.pickupsManager = pickups;
        Shops(ops);
        // The traffic spawner starts inactive and holds one enterable traffic car placed at world
        // (30, 0, 10). As the spawner's child, the car stays inactive in the hierarchy.
        ops.trafficSpawner = Node("TrafficSpawner", null, false);
        Car("TrafficCar", ops.trafficSpawner.transform, -1, true, true).transform.position = new Vector3(30, 0, 10);
        ops.pedestrianSpawner = Node("PedestrianSpawner", null, false);

        // Sets the station's evade distance to 150.
        var police = Node("PoliceStation").AddComponent<PoliceStation>();
        police.EvadeDistance = 150;
        // The police car is a traffic car that cannot be entered. Car tags it as traffic, so the
        // tag is replaced with the police tag, and the chase scripts are added before the car
        // feeds the pool.
        GameObject policeCar = Car("PoliceCar", prefabs.transform, -1, true, false);
        policeCar.SetActive(false);
        policeCar.tag = Constants.tagPoliceVehicle;
        policeCar.AddComponent<SmartAICar2_3>();
        policeCar.AddComponent<CarChaseBehaviour>();
        policeCar.AddComponent<PoliceCar>();
        police.PoliceCars = Pool("PoliceCar", police.transform, policeCar);
        // The helicopter hangs inactive under the station and carries a one-handed gun with id 0.
        GameObject helicopter = Node("PoliceHelicopter", police.transform, false);
        police.helicopter = helicopter.AddComponent<FlightAITest>();
        Gun("Gun", helicopter.transform, 0, false);

        Pedestrians(prefabs.transform);
        Missions(ops);
        Streets(ops, camera, policeCar);
        PlaceHandler(prefabs.transform);
        Triggers(ops);

        // The player's own car (index 0) is not traffic, so it gets the arrow, the hit counter and
        // the "DriverDoor" trigger.
        GameObject playerCar = Car("PlayerCar", null, 0, false, true);
        playerCar.transform.position = new Vector3(1.5f, 0, 60); // down the street, by the pedestrians' corner
        Parked(ops);
        Arrival(hud);
    }

    // A character that walks, drives and fights as the player does.
    static PersonController Person(string name, Transform parent, string tag, bool armed)
    {
        // Every person gets the same body pieces first. With armed false, it returns with empty
        // hair and beard lists, which is how the arrival scene and the drive scene build their
        // characters.
        GameObject go = Node(name, parent, true, tag);
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<Animator>();
        var person = go.AddComponent<PersonController>();
        person.personMode = PersonMode.FreeWalk;
        go.AddComponent<DoorHelper>();
        person.personMesh = Node("Body", go.transform).AddComponent<SkinnedMeshRenderer>();
        person.items = Node("Items", go.transform);
        person.hairStyles = new GameObject[0];
        person.beardStyles = new GameObject[0];
        if (!armed) return person;
        // An armed person gets three hair and three beard nodes, all active. It then gets health
        // of type Player with no fellow gangsters, the fight handler and the actions.
        person.hairStyles = Enumerable.Range(0, 3).Select(i => Node("Hair" + i, go.transform)).ToArray();
        person.beardStyles = Enumerable.Range(0, 3).Select(i => Node("Beard" + i, go.transform)).ToArray();
        var health = go.AddComponent<CharacterHealthManager>();
        health.healthType = HealthType.Player;
        health.FellowGangsters = new CharacterAIControl[0];
        var fight = go.AddComponent<PlayerFightHandler>();
        fight.attackEffect = new GameObject[0];
        fight.bloodEffect = Node("Blood", go.transform, false);
        fight.powerPunchEffect = Node("PowerPunch", go.transform, false);
        var actions = go.AddComponent<PlayerActions>();
        actions.Grafitti_Can = Node("SprayCan", person.items.transform, false);
        actions.GrafittitSpray = Node("Spray", person.items.transform, false);
        // The bomb mesh sits under the person's own inactive "Prefabs" child, so it stays unseen.
        actions.BombMesh = Node("Bomb", Node("Prefabs", go.transform, false).transform);
        actions.SprayRate = 0.2f;
        go.AddComponent<IKHandler>();
        var weapons = go.AddComponent<WeaponsHandler>();
        weapons.isPlayer = true;
        // One weapon for each of the player's weapons, indexed by id.
        PlayerWeapon[] owned = PlayerDataController.Instance.WeaponsList;
        Transform hand = Node("Weapons", go.transform).transform;
        // Each owned weapon becomes a Gun under "Weapons" with its own id. Every id above 0 is
        // two-handed, so id 0 is the single-handed one.
        weapons.allWeapons = owned.Select(w => Gun(w.name, hand, w.id, w.id > 0)).ToArray();
        // equippedWeapons has one slot more than the player owns weapons; for example, four owned
        // weapons give five empty slots.
        weapons.equippedWeapons = new Weapon[owned.Length + 1];
        return person;
    }

    static Weapon Gun(string name, Transform parent, int id, bool twoHanded)
    {
        // Each weapon fires with the "Fire" animation trigger and has a sound clip named after it.
        // Its mesh starts hidden, and the muzzle and shell points are child transforms.
        var gun = Node(name, parent).AddComponent<Weapon>();
        gun.ID = id;
        gun.isDoubleHandedWeapon = twoHanded;
        gun.actionAnimTriggerName = "Fire";
        gun.audioClip = Art<AudioClip>(name);
        gun.weaponMesh = Node("Mesh", gun.transform, false);
        gun.fireEffectsSpawnLoc = Node("Muzzle", gun.transform).transform;
        gun.ShellPoint = Node("ShellPoint", gun.transform).transform;
        return gun;
    }

    // A car of the RCK kit: doors, the seat and the door trigger the player's DoorHelper meets.
    static GameObject Car(string name, Transform parent, int index, bool traffic, bool enterable)
    {
        // Every car is tagged as traffic when it is created; callers that need another tag change
        // it afterwards.
        GameObject car = Node(name, parent, true, Constants.tagTrafficVehicle);
        car.AddComponent<Rigidbody>();
        car.AddComponent<VehicleControl>();
        var control = car.AddComponent<CarController>();
        control.carIndex = index;
        control.leftDoor = Node("LeftDoor", car.transform).transform;
        // The door pieces lie on the car's left side. The seat is at (-0.4, 0.5, 0); the spots
        // before and after the door are 1.5 and 1 unit out, both 0.3 forward. The left corners sit
        // at x = -1, with z = 2 and -2.
        control.driversPos = Place("DriverSeat", car.transform, new Vector3(-0.4f, 0.5f, 0));
        control.beforeDoorOpeningPos = Place("BeforeDoor", car.transform, new Vector3(-1.5f, 0, 0.3f));
        control.afterDoorOpeningPos = Place("AfterDoor", car.transform, new Vector3(-1f, 0, 0.3f));
        control.frontLeftCorner = Place("FrontLeft", car.transform, new Vector3(-1, 0, 2));
        control.backLeftCorner = Place("BackLeft", car.transform, new Vector3(-1, 0, -2));
        control.taggedColliders = new Collider[] { Node("Body", car.transform).AddComponent<BoxCollider>() };
        // Traffic cars return from this branch, so they never get the arrow, the hit counter or
        // the DriverDoor. The enterable flag matters only here: it adds KickDriver, with its kick
        // spot 2 units left, and an EnterTrigger.
        if (traffic)
        {
            car.AddComponent<TSTrafficAI>();
            car.AddComponent<TSNavigation>();
            car.AddComponent<TSCarControl>();
            if (!enterable) return car;
            car.AddComponent<KickDriver>().kickPosition = Place("KickPosition", car.transform, new Vector3(-2, 0, 0));
            GameObject enter = Node("EnterTrigger", car.transform);
            enter.AddComponent<BoxCollider>().isTrigger = true;
            enter.AddComponent<EnterTrafficCar>();
            return car;
        }
        // A non-traffic car ignores the enterable flag. It always gets a hidden arrow,
        // AllowedNoOfHits and an active trigger tagged "DriverDoor".
        control.arrow = Node("Arrow", car.transform, false).AddComponent<LookAtTarget>();
        car.AddComponent<AllowedNoOfHits>();
        Node("DriverDoor", car.transform, true, "DriverDoor").AddComponent<BoxCollider>().isTrigger = true;
        return car;
    }

    static GameObject Cop(Transform parent)
    {
        // A cop starts inactive and tagged as a policeman, with navigation, the third-person
        // character, follow input and a pistol, but no weapon equipped and punching disabled. It
        // has health of type Cop and an aim point at chest height 1.3. Missions reuses it for
        // gangsters, changing these settings and activating each one.
        GameObject cop = Node("Cop", parent, false, Constants.tagPoliceMan);
        cop.AddComponent<Rigidbody>();
        cop.AddComponent<CapsuleCollider>();
        cop.AddComponent<UnityEngine.NavMeshAgent>();
        cop.AddComponent<ThirdPersonCharacter>();
        cop.AddComponent<CharacterFollowInput>();
        var weapons = cop.AddComponent<WeaponsHandler>();
        weapons.allWeapons = new[] { Gun("Pistol", cop.transform, 0, false) };
        weapons.equippedWeapons = new Weapon[0];
        cop.AddComponent<CharacterPunchControl>().enabled = false;
        cop.AddComponent<CharacterAIControl>();
        var health = cop.AddComponent<CharacterHealthManager>();
        health.healthType = HealthType.Cop;
        health.FellowGangsters = new CharacterAIControl[0];
        cop.AddComponent<AimTarget>().aimTarget = Place("Chest", cop.transform, new Vector3(0, 1.3f, 0));
        return cop;
    }

    static ObjectPool Pool(string name, Transform parent, GameObject prefab)
    {
        // Each pool node is named after its prefab plus "Pool", with size 2 and no extra prefabs.
        var pool = Node(name + "Pool", parent).AddComponent<ObjectPool>();
        pool.ObjectToPool = prefab;
        pool.PoolSize = 2;
        pool.MultipleObjectsToPool = new GameObject[0];
        return pool;
    }

    static HUDMenuEventListner Hud()
    {
        // Builds the HUD canvas with most parts hidden. HudPanel's children hold the cash, health,
        // stars, weapon and action buttons; the canvas root holds the time, messages, cut scene,
        // gun game and dialogue parts.
        GameObject root = Node("HUD");
        root.AddComponent<Canvas>();
        var hud = root.AddComponent<HUDMenuEventListner>();
        Transform r = root.transform;
        hud.hudPanel = Node("HudPanel", r);
        Transform p = hud.hudPanel.transform;
        hud.coinText = Ui<Text>("Cash", p);
        hud.coinText.text = "0"; // read back as a number when the cash counts up
        hud.healthBar = Ui<Image>("HealthBar", Node("Health", p).transform);
        hud.healthKits = Ui<Text>("HealthKits", p);
        // Three star images, plus two sprites to swap between: normal and yellow.
        hud.Stars = Enumerable.Range(1, 3).Select(i => Ui<Image>("Star" + i, p)).ToArray();
        hud.NormalImage = Art("star_normal");
        hud.YellowImage = Art("star_yellow");
        hud.WeaponImage = Ui<Image>("WeaponImage", p);
        // There are ten weapon sprites, "weapon0" to "weapon9"; the fight images are the fist and
        // the gun.
        hud.weaponSprites = Enumerable.Range(0, 10).Select(i => Art("weapon" + i)).ToArray();
        hud.fightImages = new[] { Art("fist"), Art("gun") };
        hud.WeaponSwitchBtn = Node("WeaponSwitch", p);
        Node("Icon", hud.WeaponSwitchBtn.transform);
        Node("Hint", hud.WeaponSwitchBtn.transform, false);
        hud.fightBtn = Ui<Image>("Punch", p);
        // punchBtn is the same object as fightBtn, held as a GameObject.
        hud.punchBtn = hud.fightBtn.gameObject;
        Node("Hint", hud.punchBtn.transform, false);
        hud.getInCar = Node("GetInCar", p, false);
        Node("Hint", hud.getInCar.transform, false);
        hud.getOutCar = Node("GetOutCar", p, false);
        hud.respawnButton = Node("Respawn", p, false);
        hud.startTalkBtn = Node("StartTalk", p, false);
        hud.MissionStartButton = Node("MissionStart", p, false);
        hud.GraffittiButton = Node("Graffiti", p, false);
        // The graffiti button names itself "Spray", the button the paint task asks the player to
        // hold.
        hud.GraffittiButton.AddComponent<SimpleButton>().ButtonName = "Spray";
        hud.SitButtonRoot = Node("Sit", p);
        hud.timerLabel = Ui<Text>("Timer", p);
        var walkRun = Ui<HUD_WalkRunToggle>("WalkRun", p);
        walkRun.isRunToggle = walkRun.gameObject.AddComponent<Toggle>();
        // Every change of the toggle calls UpdateToggle; the new value itself is not passed on.
        walkRun.isRunToggle.onValueChanged.AddListener(on => walkRun.UpdateToggle());
        walkRun.walk = Ui<Image>("Walk", walkRun.transform);
        // The car controls start hidden and are the one switchable object. The pedals are the
        // active old controls; the tilt pedals are the hidden new ones.
        GameObject carControls = Node("CarControls", p, false);
        hud.switchableObjects = new[] { carControls };
        hud.leftSteerBtn = Node("SteerLeft", carControls.transform);
        hud.rightSteerBtn = Node("SteerRight", carControls.transform);
        hud.steeringWheel = Ui<SteeringWheel>("SteeringWheel", carControls.transform);
        hud.OldControls = new[] { Node("Pedals", carControls.transform) };
        hud.NewControls = new[] { Node("TiltPedals", carControls.transform, false) };
        hud.TankControls = Node("TankControls", p, false);
        hud.HelicopterControls = Node("HelicopterControls", p, false);
        hud.MiniMap = Node("MiniMapFrame", r);
        hud.TimePanel = Node("TimePanel", r, false);
        hud.TimeString = Ui<Text>("Time", hud.TimePanel.transform);
        hud.MessagePanel = Node("MessagePanel", r, false).transform;
        hud.MessageText = Ui<Text>("Message", hud.MessagePanel);
        hud.TempMessagePanel = Node("TempMessagePanel", r, false).transform;
        hud.TempMessageText = Ui<Text>("TempMessage", hud.TempMessagePanel);
        hud.CutSceneSkipButton = Node("SkipCutScene", r, false);
        hud.ContinueButton = Node("Continue", r, false);
        hud.GunAssembleGame = Node("GunAssembleGame", r, false);
        hud.activityPopup = Node("ActivityPopup", r, false);
        hud.activityText = Ui<Text>("ActivityText", hud.activityPopup.transform);
        hud.DialogueBg = Ui<Image>("DialogueBg", r, false);
        hud.DialogueText = Ui<Text>("Dialogue", r, false);
        hud.PlayerOn = Ui<Image>("PlayerOn", r, false);
        hud.PlayerOff = Ui<Image>("PlayerOff", r, false);
        hud.PedestarianOn = Ui<Image>("PedestrianOn", r, false);
        hud.PedestarianOff = Ui<Image>("PedestrianOff", r, false);
        hud.OfferDanceBtn = Ui<Button>("OfferDance", r, false);
        hud.OfferDrinkBtn = Ui<Button>("OfferDrink", r, false);
        hud.ConversationCancelButton = Ui<Button>("CancelConversation", r, false);
        return hud;
    }

    // The hospital, barber and weapon shop panels and the cash store, each shut until its shop is entered.
    static void Shops(ManagerOperations ops)
    {
        // The shops canvas holds each shop panel inactive until its shop is entered.
        Transform shops = Node("Shops").transform;
        shops.gameObject.AddComponent<Canvas>();
        GameObject hospital = Node("HospitalPanel", shops, false);
        var h = ops.hospitalManager = hospital.AddComponent<HospitalManager>();
        h.HospitalPanel = hospital;
        // The hospital sells one kit for 500, three kits for 1200, or 50 super health for 3000.
        // Each item gets a MED package named "Package" plus its id (0 to 2), so package index i
        // matches item index i.
        h.items = new[] { new MedicalItem { name = "Health kit", id = 0, price = 500, image = Art("kit"), noOfItems = 1 },
            new MedicalItem { name = "Kit pack", id = 1, price = 1200, image = Art("kits"), noOfItems = 3 },
            new MedicalItem { name = "Super health", id = 2, price = 3000, image = Art("superhealth"), superHealth = 50 } };
        h.currentImage = Ui<Image>("Image", hospital.transform);
        h.currentPrice = Ui<Text>("Price", hospital.transform);
        h.healthKitsNo = Ui<Text>("Kits", hospital.transform);
        h.packages = h.items.Select(i => Package(hospital.transform, "Package" + i.id, i.id, PackageStats.type.MED)).ToArray();

        GameObject barberPanel = Node("BarberShopPanel", shops, false);
        var b = ops.barberShopManager = barberPanel.AddComponent<BarberShopManager>();
        b.barberShopPanel = barberPanel;
        b.clickSound = Art<AudioClip>("click");
        // Hair costs 300 * i and beards 200 * i, so style 0 is free and style 2 costs 600 and 400.
        // The model nodes and the stats use the same indices, 0 to 2.
        b.hairStyles = Enumerable.Range(0, 3).Select(i => new Package { name = "Hair " + i, id = i, price = 300 * i, image = Art("hair" + i) }).ToArray();
        b.beardStyles = Enumerable.Range(0, 3).Select(i => new Package { name = "Beard " + i, id = i, price = 200 * i, image = Art("beard" + i) }).ToArray();
        Transform model = Node("Model", barberPanel.transform).transform;
        b.hairStylesGO = Enumerable.Range(0, 3).Select(i => Node("Hair" + i, model)).ToArray();
        b.beardStylesGO = Enumerable.Range(0, 3).Select(i => Node("Beard" + i, model)).ToArray();
        b.hairstyleStats = Enumerable.Range(0, 3).Select(i => Package(barberPanel.transform, "HairStyle" + i, i, PackageStats.type.HAIRSTYLE)).ToArray();
        b.beardstyleStats = Enumerable.Range(0, 3).Select(i => Package(barberPanel.transform, "BeardStyle" + i, i, PackageStats.type.BEARDSTYLE)).ToArray();

        GameObject weaponPanel = Node("WeaponShopPanel", shops, false);
        var w = ops.WeaponShopManager = weaponPanel.AddComponent<WeaponBuyManager>();
        w.buyBtn = Ui<Image>("Buy", weaponPanel.transform);
        w.equipBtn = Ui<Image>("Equip", weaponPanel.transform);
        w.equippedBtn = Ui<Image>("Equipped", weaponPanel.transform);
        w.damageStats = Ui<Slider>("Damage", weaponPanel.transform);
        w.fireRateStats = Ui<Slider>("FireRate", weaponPanel.transform);
        w.reloadTimeStats = Ui<Slider>("ReloadTime", weaponPanel.transform);
        w.gunImage = Ui<Image>("Gun", weaponPanel.transform);
        w.gunPrice = Ui<Text>("Price", weaponPanel.transform);
        w.gunName = Ui<Text>("Name", weaponPanel.transform);
        // The weapon shop lists the player's weapons from PlayerDataController, with an image
        // named after each gun and an entry named "Gun" plus its id.
        PlayerWeapon[] guns = PlayerDataController.Instance.WeaponsList;
        w.gunImages = guns.Select(g => Art(g.name)).ToArray();
        w.gunsStats = guns.Select(g =>
        {
            var item = Node("Gun" + g.id, weaponPanel.transform).AddComponent<GunItemStats>();
            item.gunId = g.id;
            item.gunImage = Ui<Image>("Image", item.transform);
            item.selected = Ui<Image>("Selected", item.transform);
            item.locked = Ui<Image>("Locked", item.transform);
            item.gunName = Ui<Text>("Name", item.transform);
            return item;
        }).ToArray();

        // The cash store panel is a hidden node that ops keeps.
        ops.storePanel = Node("CashStorePanel", shops, false);
    }

    static PackageStats Package(Transform parent, string name, int id, PackageStats.type type)
    {
        // Every package entry has a price, a clickable image, a name, a selected mark and a tick.
        var stats = Node(name, parent).AddComponent<PackageStats>();
        stats.id = id;
        stats.packageType = type;
        stats.price = Ui<Text>("Price", stats.transform);
        stats.image = Ui<Image>("Image", stats.transform);
        stats.image.gameObject.AddComponent<Button>();
        stats.packageName = Ui<Text>("Name", stats.transform);
        stats.selected = Ui<Image>("Selected", stats.transform);
        stats.tick = Ui<Image>("Tick", stats.transform);
        return stats;
    }

    // Pedestrians (a man, a lady, a gangster) kept by the pool and placed by the spawner away from the player.
    static void Pedestrians(Transform prefabs)
    {
        GameObject people = Node("Pedestrians");
        // The handler's spawner is the GangsterPedistrianSpwanner added to the same object;
        // GetComponent fetches that same component back.
        people.AddComponent<PedistriansHandler>().spwannerScript = people.AddComponent<GangsterPedistrianSpwanner>();
        var spawner = people.GetComponent<GangsterPedistrianSpwanner>();
        // There is one spawn point, at z = 62.3, just past the player car at z = 60.
        spawner.spawnPoints = new[] { Place("PedestrianSpawn", people.transform, new Vector3(0, 0, 62.3f)) };
        var pool = people.AddComponent<PedistriansPool>();
        // The pool has size 1, two locations at (40, 0, 40) and (-40, 0, -40), and three
        // pedestrian prefabs.
        pool.poolSize = 1;
        pool.locations = new[] { Place("Location1", people.transform, new Vector3(40, 0, 40)), Place("Location2", people.transform, new Vector3(-40, 0, -40)) };
        Transform holder = Node("PedestrianPrefabs", prefabs).transform;
        pool.pedestrianPrefabs = new[] { Pedestrian("Man", holder, false), Pedestrian("Lady", holder, true), Gangster(holder) };
    }

    static GameObject Pedestrian(string name, Transform parent, bool lady)
    {
        // Pedestrians are tagged "Pedistrian" and put on the "Enemy" layer. The capsule is centred
        // at 0.9 with height 1.8, spanning from the ground to 1.8, and a separate trigger box is
        // added.
        GameObject go = Node(name, parent, true, "Pedistrian");
        go.layer = LayerMask.NameToLayer("Enemy");
        go.AddComponent<Rigidbody>();
        var body = go.AddComponent<CapsuleCollider>();
        body.center = new Vector3(0, 0.9f, 0);
        body.height = 1.8f;
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<Animator>();
        go.AddComponent<UnityEngine.NavMeshAgent>();
        go.AddComponent<BehaviorDesigner.Runtime.BehaviorTree>();
        var script = go.AddComponent<PedistrianScript>();
        script.isLady = lady;
        // script.self is the pedestrian's own object. The weapon node starts hidden and both
        // weapon lists are empty.
        script.self = go;
        script.pointsObject = new List<GameObject>();
        script.weapon = Node("Weapon", go.transform, false);
        var weapons = go.AddComponent<WeaponsHandler>();
        weapons.allWeapons = new Weapon[0];
        weapons.equippedWeapons = new Weapon[0];
        go.AddComponent<HealthEnemy>().mesh = Node("Mesh", go.transform);
        go.AddComponent<EnemyFightHandler>();
        go.AddComponent<AimTarget>().aimTarget = Place("Chest", go.transform, new Vector3(0, 1.3f, 0));
        // Only the lady gets the talk trigger, marked isFemale1.
        if (lady) go.AddComponent<PedestrianTalkTrigger>().isFemale1 = true;
        return go;
    }

    // Where the player (and, for a task, its car) starts: by task, by the scene left, or at a spawn point.
    static void PlaceHandler(Transform prefabs)
    {
        GameObject go = Node("PlayerPositionHandler");
        var place = go.AddComponent<PlayerPositionHandler>();
        Transform t = go.transform;
        // The car list is built the same way as in the drive scene, but under the city's prefab
        // holder. The places follow.
        var cars = go.AddComponent<BikeManager>();
        Transform carPrefabs = Node("VehiclePrefabs", prefabs).transform;
        cars.bikePrefabs = Enumerable.Range(0, UserPrefs.vehiclePriceArray.Length).Select(i => Car("Vehicle" + (i + 1), carPrefabs, i, false, true)).ToArray();
        // Each place lies two units short of its door built in Triggers. For example, the dance
        // bar's place is at x = 40 and its door at x = 42; home is at z = 0 with its door at z =
        // 2; the office is at z = 20 with its door at 22.
        place.homePos = Place("HomePos", t, new Vector3(-20, 0, 0));
        place.home_car_Position = Place("HomeCarPos", t, new Vector3(-20, 0, 4));
        place.bankPos = Place("BankPos", t, new Vector3(20, 0, -20));
        place.groceryStorePos = Place("GroceryStorePos", t, new Vector3(-20, 0, -20));
        place.officePos = new[] { Place("OfficePos", t, new Vector3(20, 0, 20)) };
        // The office's car spot is its child 4 units ahead, at world (20, 0, 24).
        Place("CarPos", place.officePos[0], new Vector3(0, 0, 4));
        place.barDancePos = new[] { Place("BarDancePos", t, new Vector3(40, 0, 0)) };
        place.barDrinkPos = new[] { Place("BarDrinkPos", t, new Vector3(0, 0, 40)) };
        place.barEatPos = new[] { Place("BarEatPos", t, new Vector3(-40, 0, 0)) };
        // There are two spawn points: the origin, and 2 units to its right.
        place.SpawnPositions = new[] { Place("Spawn1", t, new Vector3(0, 0, 0)), Place("Spawn2", t, new Vector3(2, 0, 0)) };
    }

    // The indoor scenes' doors (GTT_TriggerManager opens those of the current task), the shops and the family.
    static void Triggers(ManagerOperations ops)
    {
        // Each scene's door goes in a one-element array; the stunt door is also handed to ops.
        var gtt = Node("GTTTriggers").AddComponent<GTT_TriggerManager>();
        Transform t = gtt.transform;
        gtt.triggersHome = new[] { Door("HomeTrigger", t, SceneName.House, new Vector3(-20, 0, 2)) };
        gtt.triggersOffice = new[] { Door("OfficeTrigger", t, SceneName.Office, new Vector3(20, 0, 22)) };
        gtt.triggersBank = new[] { Door("BankTrigger", t, SceneName.Bank, new Vector3(20, 0, -22)) };
        gtt.triggersDanceBar = new[] { Door("DanceBarTrigger", t, SceneName.BarDance, new Vector3(42, 0, 0)) };
        gtt.triggersDrinkBar = new[] { Door("DrinkBarTrigger", t, SceneName.BarDrink, new Vector3(0, 0, 42)) };
        gtt.triggersEatBar = new[] { Door("EatBarTrigger", t, SceneName.BarEat, new Vector3(-42, 0, 0)) };
        gtt.triggersGroceryStore = new[] { Door("GroceryStoreTrigger", t, SceneName.GroceryStore, new Vector3(-20, 0, -22)) };
        ops.StuntsTrigger = Door("CarStuntTrigger", t, SceneName.drive, new Vector3(60, 0, 60));
        gtt.triggersCarStunt = new[] { ops.StuntsTrigger };
        // The family and the pedestrian nodes start hidden, and so does the cash-deposit activity
        // that holds the robbers.
        gtt.wife = Node("Wife", t, false);
        gtt.daughter = Node("Daughter", t, false);
        gtt.son = Node("Son", t, false);
        gtt.client = Node("Client", t, false);
        gtt.pedestrianFemale1 = Node("PedestrianFemale1", t, false);
        gtt.pedestrianFemale2 = Node("PedestrianFemale2", t, false);
        gtt.activityDepositCash = Node("DepositCash", t, false);
        Robbers(gtt.activityDepositCash.transform);
        TaskDestinations(gtt);
        // The three shops stand in a row at z = 30, with x = -10, 0 and 10.
        Shop("HospitalTrigger", ActivityTrigger.ActivityType.HOSPITAL, "Hospital: buy health kits", new Vector3(-10, 0, 30));
        Shop("BarberTrigger", ActivityTrigger.ActivityType.BARBER, "Barber shop: change your style", new Vector3(0, 0, 30));
        Shop("WeaponShopTrigger", ActivityTrigger.ActivityType.BUY_WEAPON, "Weapon shop: buy guns", new Vector3(10, 0, 30));
    }

    static GameObject Door(string name, Transform parent, SceneName scene, Vector3 position)
    {
        // Door reuses Shop. The HOSPITAL type is only the base; isScene and sceneName turn it into
        // a door. Its text is "Enter " plus the enum name, e.g. "Enter BarDance". SetParent with
        // true keeps the world position that Shop set.
        ActivityTrigger door = Shop(name, ActivityTrigger.ActivityType.HOSPITAL, "Enter " + scene, position);
        door.transform.SetParent(parent, true);
        door.isScene = true;
        door.sceneName = scene;
        return door.gameObject;
    }

    static ActivityTrigger Shop(string name, ActivityTrigger.ActivityType type, string text, Vector3 position)
    {
        // Each shop is a root trigger box placed at a world position.
        GameObject go = Node(name, null);
        go.transform.position = position;
        go.AddComponent<BoxCollider>().isTrigger = true;
        var trigger = go.AddComponent<ActivityTrigger>();
        trigger.activityType = type;
        trigger.activityText = text;
        return trigger;
    }

    // The first visit's cut scene: a stand-in player drives the family car to the garage and walks home.
    static void Arrival(HUDMenuEventListner hud)
    {
        // The arrival's player and car both start hidden.
        var arrival = Node("Arrival").AddComponent<StartArrival>();
        Transform t = arrival.transform;
        arrival.hud = hud;
        arrival.scenePlayer = Person("ArrivalPlayer", t, "Untagged", false);
        arrival.scenePlayer.gameObject.SetActive(false);
        GameObject car = Car("ArrivalCar", t, -1, false, true);
        // The car is moved before its BeforeDoor point is read. The car at (-20, 0, 10) plus the
        // local (-1.5, 0, 0.3) puts the player at (-21.5, 0, 10.3), and home at (-21.5, 0, 16.3).
        // Reading the point first would give (-1.5, 0, 0.3).
        car.transform.position = new Vector3(-20, 0, 10);
        car.SetActive(false);
        arrival.carControl = car.GetComponent<CarController>();
        arrival.scenePlayer.transform.position = arrival.carControl.beforeDoorOpeningPos.position;
        // The walk home runs along the world's forward axis from where the player steps out.
        arrival.destPos = Place("Home", t, arrival.carControl.beforeDoorOpeningPos.position + new Vector3(0, 0, 6));
        GameObject cam = Node("ArrivalCamera", t, false);
        cam.AddComponent<Camera>();
        arrival.cam = cam.GetComponent<Camera>();
        // The going-home text starts hidden.
        arrival.canvasText = Ui<Text>("GoingHome", t, false).gameObject;
        arrival.canvasText.GetComponent<Text>().text = "Going home...";
        arrival.goHomeButton = Node("GoHome", t, false);
        arrival.familyChars = Node("Family", t, false);
    }

    static GameObject Node(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        // The tag is set first, then the parent with false so that local values stay as given,
        // then the active flag. A node made active under an inactive parent stays inactive in the
        // hierarchy until that parent wakes.
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static Transform Place(string name, Transform parent, Vector3 localPosition)
    {
        // The position is local to the parent; with no parent it is a world position.
        Transform t = Node(name, parent).transform;
        t.localPosition = localPosition;
        return t;
    }

    static T Ui<T>(string name, Transform parent, bool active = true) where T : Component
    {
        GameObject go = Node(name, parent, active);
        // The RectTransform replaces the Transform after parenting, before T is added.
        go.AddComponent<RectTransform>();
        return go.AddComponent<T>();
    }

    static Sprite Art(string name)
    {
        return Art<Sprite>(name);
    }

    static T Art<T>(string name) where T : Object, new()
    {
        // Makes a new object in memory with only its name set; nothing is loaded.
        return new T { name = name };
    }
}
