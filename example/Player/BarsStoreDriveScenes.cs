// The dance bar, drink bar, restaurant, grocery store and stunt-drive scenes: what their scripts reach, art as blank placeholders.
using System.Collections.Generic;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using WelviRa;

public static partial class Scenes
{
    // The girls ask the player to dance or drink; with the wife on her task, the dance floor and the bar counter wait for them.
    public static void BuildBarDance()
    {
        // Indoors makes the managers when none exist, then the camera, the fade and the "HUD"
        // canvas. ui is that canvas, so every dialogue image and button built below sits on it,
        // while t holds the bar's people, cameras and triggers.
        Transform ui = Indoors();
        var hud = ui.gameObject.AddComponent<DanceBarHudScript>();
        Transform t = Node("DanceBar").transform;
        // The character manager sits on the bar's root, and the HUD gets it next. Both are then
        // handed the one player object built below.
        var cast = t.gameObject.AddComponent<DanceBarCharacterManager>();
        hud.charactermanager = cast;
        // The chained assignment runs Walker once, so the HUD and the cast hold the same active,
        // tagged player rather than two of them.
        hud.Player = cast.Player = Walker();
        // Place sets a local position, and the DanceBar root stays at the origin, so the spawn
        // sits at world (0, 0, -8). The field takes the node's GameObject, not its Transform.
        hud.PlayerSpawnPosition = Place("PlayerSpawn", t, new Vector3(0, 0, -8)).gameObject;
        hud.PlayerController = Node("PlayerController", ui);
        hud.CoinsText = Ui<Text>("Coins", ui);
        // The false flag builds each dialogue piece inactive: the overlay, the text and the On/Off
        // speaker images stay hidden until the HUD script shows them.
        hud.DialogueOverlay = Ui<Image>("DialogueOverlay", ui, false);
        hud.DialogueText = Ui<Text>("DialogueText", ui, false);
        hud.PlayerDialogueOn = Ui<Image>("PlayerDialogueOn", ui, false);
        hud.PlayerDialogueOff = Ui<Image>("PlayerDialogueOff", ui, false);
        hud.GirlDialogueOn = Ui<Image>("GirlDialogueOn", ui, false);
        hud.GirlDialogueOff = Ui<Image>("GirlDialogueOff", ui, false);
        hud.WifeDialogueOn = Ui<Image>("WifeDialogueOn", ui, false);
        hud.WifeDialogueOff = Ui<Image>("WifeDialogueOff", ui, false);
        // Labelled makes an inactive button with an active "Label" text child, so these buttons
        // start hidden like the dialogue images.
        hud.GirlDialogueNextButton = Labelled("GirlNext", ui);
        hud.GirlDialogueRejectButton = Labelled("GirlReject", ui);
        hud.WifeDialogueNextButton = Labelled("WifeNext", ui);
        hud.WifeDialogueRejectButton = Labelled("WifeReject", ui);
        // Shot puts each camera on an inactive node, so at load only the Main Camera made by
        // Indoors renders.
        hud.DancingCamera = Shot("DancingCamera", t);
        hud.DrinkingCamera = Shot("DrinkingCamera", t);
        hud.GirlCamera = Shot("GirlCamera", t);
        hud.WithWifeCamera1 = Shot("WithWifeCamera1", t);
        hud.WithWifeCamera2 = Shot("WithWifeCamera2", t);

        // Actor gives each actor an Animator and leaves it inactive unless the third argument is
        // true. Of the single actors here, only the Wife starts visible.
        cast.TalkingPlayer = Actor("TalkingPlayer", t);
        cast.TalkingWithWifePlayer = Actor("TalkingWithWifePlayer", t);
        cast.Wife = Actor("Wife", t, true);
        cast.TalkingWife = Actor("TalkingWife", t);
        cast.Girl = Actor("Girl", t);
        // The general girl trigger starts switched off, unlike the drink and dance triggers below.
        // Each trigger gets the HUD, and the cast stores the trigger's GameObject rather than the
        // script.
        var girlTrigger = Spot<GirlTriggerScript>("GirlTrigger", t, false);
        girlTrigger.HUD = hud;
        cast.GirlTrigger = girlTrigger.gameObject;
        var drink = Spot<DrinkTriggerScript>("DrinkTrigger", t);
        drink.HUD = hud;
        cast.DrinkTrigger = drink.gameObject;
        var dance = Spot<DanceTriggerScript>("DanceTrigger", t);
        dance.HUD = hud;
        cast.DanceTrigger = dance.gameObject;
        cast.DancingWife = Actor("DancingWife", t);
        cast.DancingGirl = Actor("DancingGirl", t);
        cast.DrinkingWife = Actor("DrinkingWife", t);
        cast.DrinkingGirl = Actor("DrinkingGirl", t);
        cast.DancingPlayer = Actor("DancingPlayer", t);
        cast.DrinkingPlayer = Actor("DrinkingPlayer", t);
        // The door out: the city's music plays as the player reaches it.
        cast.ExitTrigger = Spot<DanceBarSoundManager>("ExitTrigger", t).gameObject;
        // Besides the Wife, the two dummies and the four activity girls are the only actors built
        // active.
        cast.Dummies = new[] { Actor("Dummy1", t, true), Actor("Dummy2", t, true) };
        // Range(1, 4) yields 1 to 4, so the names run from "ActivityGirl1" to "ActivityGirl4" and
        // index 0 holds girl 1. The arrays below follow the same order, so index i of each belongs
        // to the same girl.
        cast.ActivityGirls = Enumerable.Range(1, 4).Select(i => Actor("ActivityGirl" + i, t, true)).ToArray();
        cast.TalkingPlayerWithGirl = Enumerable.Range(1, 4).Select(i => Actor("TalkingPlayerWithGirl" + i, t)).ToArray();
        cast.PlayerGirlCamera = Enumerable.Range(1, 4).Select(i => Shot("PlayerGirlCamera" + i, t)).ToArray();
        cast.DancingGirls = Enumerable.Range(1, 4).Select(i => Actor("DancingGirl" + i, t)).ToArray();
        cast.DrinkingGirls = Enumerable.Range(1, 4).Select(i => Actor("DrinkingGirl" + i, t)).ToArray();
        // Each girl has her own trigger class, so the four are built one by one instead of in a
        // Range loop. GirlsTrigger keeps them in the same 1-to-4 order as the girl arrays.
        var g1 = Spot<GirlTrigger1>("GirlTrigger1", t);
        var g2 = Spot<GirlTrigger2>("GirlTrigger2", t);
        var g3 = Spot<GirlTrigger3>("GirlTrigger3", t);
        var g4 = Spot<GirlTrigger4>("GirlTrigger4", t);
        g1.HUD = g2.HUD = g3.HUD = g4.HUD = hud;
        cast.GirlsTrigger = new[] { g1.gameObject, g2.gameObject, g3.gameObject, g4.gameObject };
    }

    // The waitress seats the player (or sends a new hand to the bar counter); the client's or a lady's lunch is served here.
    public static void BuildBarDrink()
    {
        // The same canvas as the dance bar, but here the HUD holds everything itself. No character
        // manager is built; BarDrTriggerHandler at the end gets the three triggers.
        Transform ui = Indoors();
        var hud = ui.gameObject.AddComponent<BarDrHudScript>();
        Transform t = Node("DrinkBar").transform;
        hud.Player = Walker();
        hud.PlayerController = Node("PlayerController", ui);
        hud.PlayerSpawnPosition = Place("PlayerSpawn", t, new Vector3(0, 0, -8)).gameObject;
        // Dialogues sits on its own active node under the bar root, and the HUD keeps the
        // component.
        hud.dialogues = Node("Dialogues", t).AddComponent<Dialogues>();
        hud.CoinsText = Ui<Text>("Coins", ui);
        hud.DialogueOverlay = Ui<Image>("DialogueOverlay", ui, false);
        hud.DialogueText = Ui<Text>("DialogueText", ui, false);
        hud.PlayerDialogueOn = Ui<Image>("PlayerDialogueOn", ui, false);
        hud.PlayerDialogueOff = Ui<Image>("PlayerDialogueOff", ui, false);
        hud.WaitressDialogueOn = Ui<Image>("WaitressDialogueOn", ui, false);
        hud.WaitressDialogueOff = Ui<Image>("WaitressDialogueOff", ui, false);
        hud.ClientDialogueOn = Ui<Image>("ClientDialogueOn", ui, false);
        hud.ClientDialogueOff = Ui<Image>("ClientDialogueOff", ui, false);
        hud.CustomerDialogueOn = Ui<Image>("CustomerDialogueOn", ui, false);
        hud.CustomerDialogueOff = Ui<Image>("CustomerDialogueOff", ui, false);
        hud.WelcomeDialogueNextButton = Labelled("WelcomeNext", ui);
        hud.OrderingDialogueNextButton = Labelled("OrderingNext", ui);
        hud.JobDialogueNextButton = Labelled("JobNext", ui);
        // Unlike the Next buttons, the HUD keeps the reject button's GameObject, not the Button.
        hud.rejectButton = Labelled("Reject", ui).gameObject;

        // Waitress1 is the only actor here built active. The walking waitresses, the client and
        // the pedestrians stay hidden until a script switches them on.
        hud.Waitress1 = Actor("Waitress1", t, true);
        hud.WalkingWaitress = Actor("WalkingWaitress", t);
        hud.WalkingWaitressJobGuide = Actor("WalkingWaitressJobGuide", t);
        var waitress = Spot<BarDrWaitressTrigger>("WaitressTrigger", t);
        waitress.HUD = hud;
        hud.WaitressTrigger = waitress.gameObject;
        // Exit builds a bare trigger box with no marker and no script, unlike Spot.
        hud.ExitTrigger = Exit(t);
        hud.Client = Actor("Client", t);
        hud.Pedistrian1 = Actor("Pedestrian1", t);
        hud.Pedistrian2 = Actor("Pedestrian2", t);

        hud.EatingGuide = Node("EatingGuide", t, false);
        var table = Spot<EatInBarTrigger>("EatingTrigger", t);
        table.HUD = hud;
        hud.EatingTrigger = table.gameObject;
        hud.EatingPlayer = Actor("EatingPlayer", t);
        hud.Waitress = Actor("Waitress", t);
        hud.EatingClient = Actor("EatingClient", t);
        hud.EatingPedistrian1 = Actor("EatingPedestrian1", t);
        hud.EatingPedistrian2 = Actor("EatingPedestrian2", t);
        hud.PlayerEatingCamera = Shot("PlayerEatingCamera", t);
        hud.FoodMenuW = Node("FoodMenuW", t, false);
        hud.FoodMenuP = Node("FoodMenuP", t, false);
        hud.PlayerFood = Node("PlayerFood", t, false);
        hud.ClientFood = Node("ClientFood", t, false);
        // Menu returns the page's GameObject. FoodMenu wants the Image that Ui put on the page, so
        // it is fetched back, while the beverages menu and the out-of-cash popup keep the
        // GameObject.
        hud.FoodMenu = Menu("FoodMenu", ui).GetComponent<Image>();
        hud.BeveragesMenuScreen = Menu("BeveragesMenu", ui);
        hud.OutOfCashPopup = Menu("OutOfCashPopup", ui);
        // Both dish sets, Food1..Food3 and Beverage1..Beverage3, hang under PlayerFood. That
        // parent starts inactive, so a dish shows only when both PlayerFood and the dish are
        // active.
        hud.FoodItems = Dishes("Food", hud.PlayerFood.transform);
        hud.Beverages = Dishes("Beverage", hud.PlayerFood.transform);

        hud.Martini1 = Node("Martini1", t, false);
        hud.Martini2 = Node("Martini2", t, false);
        hud.DoJobGuide = Node("DoJobGuide", t, false);
        var job = Spot<BarDrJobTrigger>("DoJobTrigger", t);
        job.HUD = hud;
        hud.DoJobTrigger = job.gameObject;
        hud.PlayerJobCamera = Shot("PlayerJobCamera", t);
        hud.PlayerDoingJob = Actor("PlayerDoingJob", t);
        hud.Customer1 = Actor("Customer1", t);
        hud.Customer2 = Actor("Customer2", t);

        // The trigger handler receives the very objects the HUD already holds, so both scripts see
        // one eating trigger, one job trigger and one waitress trigger.
        var triggers = t.gameObject.AddComponent<BarDrTriggerHandler>();
        triggers.EatingTrigger = hud.EatingTrigger;
        triggers.JobTrigger = hud.DoJobTrigger;
        triggers.EmployeeTrigger = hud.WaitressTrigger;
    }

    // The family's lunch: the waitress leads them to a table, takes the order and brings the food.
    public static void BuildBarEat()
    {
        Transform ui = Indoors();
        var hud = ui.gameObject.AddComponent<EatBarHUDScript>();
        Transform t = Node("Restaurant").transform;
        // The character controller sits on the restaurant root, and the chained assignment also
        // hands it to the HUD. The player is set on this cast, not on the HUD.
        var cast = hud.CharacterController = t.gameObject.AddComponent<EatBarCharacterController>();
        cast.Player = Walker();
        hud.PlayerController = Node("PlayerController", ui);
        hud.PlayerSpawnPosition = Place("PlayerSpawn", t, new Vector3(0, 0, -8)).gameObject;
        hud.dialogues = Node("Dialogues", t).AddComponent<Dialogues>();
        hud.CoinsText = Ui<Text>("Coins", ui);
        hud.DialogueOverlay = Ui<Image>("DialogueOverlay", ui, false);
        hud.DialogueText = Ui<Text>("DialogueText", ui, false);
        hud.PlayerDialogueOn = Ui<Image>("PlayerDialogueOn", ui, false);
        hud.PlayerDialogueOff = Ui<Image>("PlayerDialogueOff", ui, false);
        hud.WaitressDialogueOn = Ui<Image>("WaitressDialogueOn", ui, false);
        hud.WaitressDialogueOff = Ui<Image>("WaitressDialogueOff", ui, false);
        hud.WelcomeDialogueNextButton = Labelled("WelcomeNext", ui);
        hud.OrderingDialogueNextButton = Labelled("OrderingNext", ui);

        var waitress = Spot<BarEatWaitressTrigger>("WaitressTrigger", t);
        waitress.HUD = hud;
        hud.WaitressTrigger = waitress.gameObject;
        // Both guides start hidden.
        hud.WaitressGuide = Node("WaitressGuide", t, false);
        hud.EatingGuide = Node("EatingGuide", t, false);
        var table = Spot<EatingActivityTrigger>("TriggerForEating", t);
        table.HUD = hud;
        hud.TriggerForEating = table.gameObject;
        hud.PlayerEatingCamera = Shot("PlayerEatingCamera", t);
        hud.FoodMenuW = Node("FoodMenuW", t, false);
        hud.FoodMenuP = Node("FoodMenuP", t, false);
        hud.PlayerFood = Node("PlayerFood", t, false);
        hud.FoodMenu = Menu("FoodMenu", ui).GetComponent<Image>();
        hud.BeveragesMenuScreen = Menu("BeveragesMenu", ui);
        hud.OutOfCashPopup = Menu("OutOfCashPopup", ui);
        hud.FoodItems = Dishes("Food", hud.PlayerFood.transform);
        hud.Beverages = Dishes("Beverage", hud.PlayerFood.transform);

        // The wife, the two children and Waitress1 start visible. Their Eating variants and the
        // walking waitress stay inactive until switched on.
        cast.Wife = Actor("Wife", t, true);
        cast.Boy = Actor("Boy", t, true);
        cast.Girl = Actor("Girl", t, true);
        cast.Waitress1 = Actor("Waitress1", t, true);
        cast.WalkingWaitress = Actor("WalkingWaitress", t);
        cast.Waitress = Actor("Waitress", t);
        cast.EatingPlayer = Actor("EatingPlayer", t);
        cast.EatingWife = Actor("EatingWife", t);
        cast.EatingBoy = Actor("EatingBoy", t);
        cast.EatingGirl = Actor("EatingGirl", t);
        // Exit gives the cast a plain trigger box named "ExitTrigger".
        cast.ExitingTrigger = Exit(t);
    }

    // The cart rolls past the shelves, each display lighting its item's button; then it is pushed to the counter to pay.
    public static void BuildGroceryStore()
    {
        // Indoors supplies the canvas. The HUD_GS script, its joystick, and its add-to-cart and
        // billing panels hang on it.
        Transform ui = Indoors();
        var hud = ui.gameObject.AddComponent<HUD_GS>();
        hud.coinText = Ui<Text>("Coins", ui);
        hud.joystick = Node("Joystick", ui);
        hud.joystick.AddComponent<SimpleJoystick>();
        hud.addToCart = Node("AddToCart", ui);
        hud.getBilled = Node("GetBilled", ui);
        // The bill text and the Pay button are children of GetBilled, so showing or hiding that
        // panel carries both.
        hud.billText = Ui<Text>("Bill", hud.getBilled.transform);
        hud.billPayButton = Ui<Button>("Pay", hud.getBilled.transform);
        // The item models hang under an inactive root holder, so they stay unseen even though each
        // is created active.
        Transform models = Node("ItemModels", null, false).transform;
        // The two arrays are paired by index: Select's i takes names[i] with prices[i], so Milk
        // costs 4, Bread 3, Eggs 5 and Apples 6. Both arrays must keep the same length.
        string[] names = { "Milk", "Bread", "Eggs", "Apples" };
        int[] prices = { 4, 3, 5, 6 };
        // Each item gets three sprites named after it, e.g. "Milk", "MilkGlow" and "MilkName", and
        // its own model node under the hidden holder.
        hud.allStoreItems = names.Select((n, i) => new StoreItem { name = n, price = prices[i], img = Art(n), imgGlow = Art(n + "Glow"), imgName = Art(n + "Name"), obj = Node(n, models) }).ToArray();
        foreach (StoreItem item in hud.allStoreItems) item.obj.AddComponent<GS_FlipItem>();
        // Three pick buttons serve four items. Each is built as a UI node with the
        // GS_PickItemButton script, then gets its Image and Button, and children for the item
        // picture, the name picture and the price.
        hud.pickItemButtons = Enumerable.Range(1, 3).Select(i =>
        {
            var button = Ui<GS_PickItemButton>("PickItem" + i, hud.addToCart.transform);
            button.gameObject.AddComponent<Image>();
            button.gameObject.AddComponent<Button>();
            button.displayImage = Ui<Image>("Item", button.transform);
            button.nameImage = Ui<Image>("Name", button.transform);
            button.itemPrice = Ui<Text>("Price", button.transform);
            return button;
        }).ToArray();

        var store = Node("GroceryStore").AddComponent<GroceryStore>();
        Transform s = store.transform;
        store.mainDoor = Node("MainDoor", s).AddComponent<Animator>();
        // Both scene groups start inactive, and the store script decides which one to show.
        store.enterScene = Node("EnterScene", s, false);
        store.gameplayScene = Node("Gameplay", s, false);
        Transform g = store.gameplayScene.transform;
        // The cart is the gameplay's first child: the billing takes it out of the aisles.
        GameObject cart = Node("Cart", g);
        cart.AddComponent<BoxCollider>();
        // The cart starts with an empty list for the items put into it.
        cart.AddComponent<GS_Driver>().ObjectsInCart = new List<GameObject>();
        Node("Pusher", cart.transform).AddComponent<Animator>();
        var finder = Node("CartPaths", g).AddComponent<GS_CartPathFinder>();
        // side 1 builds "RightAisle" and side -1 builds "LeftAisle". Each path has three points at
        // x = 3 * side and z = 4 * i; for example, the left aisle's last point (side -1, i 2) sits
        // at (-3, 0, 8). Every parent up the chain stays at the origin, so these local spots are
        // world spots too.
        finder.allPaths = new[] { 1, -1 }.Select(side =>
        {
            var path = Node(side > 0 ? "RightAisle" : "LeftAisle", finder.transform).AddComponent<GS_CartPath>();
            path.pathPositions = Enumerable.Range(0, 3).Select(i => Place("Point" + i, path.transform, new Vector3(3 * side, 0, 4 * i))).ToArray();
            return path;
        }).ToArray();
        // Three trigger boxes named "Display1".."Display3" and tagged "Spinner" stand at x = -2
        // and z = 3, 6 and 9, one unit in from the left aisle. The HUD keeps their GS_ItemDisplay
        // scripts in that order.
        hud.itemDisplayTriggers = Enumerable.Range(1, 3).Select(i =>
        {
            GameObject display = Node("Display" + i, g, true, "Spinner");
            display.transform.position = new Vector3(-2, 0, 3 * i);
            display.AddComponent<BoxCollider>().isTrigger = true;
            return display.AddComponent<GS_ItemDisplay>();
        }).ToArray();
        // The counter starts hidden at z = 12, past the aisles' last point at z = 8 and the last
        // display at z = 9. Its trigger box carries TriggerStartBilling.
        GameObject counter = Node("Counter", s, false);
        counter.transform.position = new Vector3(0, 0, 12);
        counter.AddComponent<BoxCollider>().isTrigger = true;
        counter.AddComponent<TriggerStartBilling>();
        store.getToTheCounter = counter;
        // The billing cut scene and the direction arrow start inactive too.
        store.cutSceneBilling = Node("BillingCutScene", s, false);
        store.directionArrow = Node("DirectionArrow", s, false);
    }

    // The stunt course: the player's car at the saved level's start, rings to drive through.
    public static void BuildDrive()
    {
        // Unlike the indoor scenes, the drive builds a camera with EVP's vehicle camera controller
        // and uses the city HUD from Hud(). The managers are made here only when GameManager has
        // no instance.
        if (!GameManager.Instance) BuildManagers();
        Fade();
        GameObject camera = Node("Main Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<EVP.VehicleCameraController>();
        var stunts = Node("StuntsManager").AddComponent<StuntsManager>();
        stunts.hud = Hud();
        // With armed false, Person stops after the body, mesh and item node, so this character
        // gets no weapons, health or fight handler.
        stunts.character = Person("Player", null, "Player", false);
        Transform cars = Node("VehiclePrefabs", null, false).transform;
        // One car is built per entry of UserPrefs.vehiclePriceArray, named from "Vehicle1" with
        // carIndex i; a three-entry array gives Vehicle1..Vehicle3 with indices 0..2. They sit
        // under an inactive holder, built the same way as the city's list in PlaceHandler.
        stunts.carPrefabs = Enumerable.Range(0, UserPrefs.vehiclePriceArray.Length).Select(i => Car("Vehicle" + (i + 1), cars, i, false, true)).ToArray();
        // Level 1 lights its rings one after another; level 2 gives a minute for as many of four rings as the player finds.
        stunts.allLevels = new[] { Course("Level1", false, 0, 0), Course("Level2", true, 2, 60) };
    }

    // The city's robbers for the cash deposit task: a shot of them, then two cars that chase the player once he drives.
    static void Robbers(Transform parent)
    {
        // IntroDaku sits on a "Robbers" node under the given parent, with a camera child and the
        // two cars it holds.
        var intro = Node("Robbers", parent).AddComponent<IntroDaku>();
        Node("RobbersCamera", intro.transform).AddComponent<Camera>();
        // Both cars start 15 units behind the robbers' node, one 3 units to each side, so they are
        // 6 apart.
        intro.car1 = Robber("RobberCar1", intro.transform, new Vector3(-3, 0, -15));
        intro.car2 = Robber("RobberCar2", intro.transform, new Vector3(3, 0, -15));
    }

    /// <summary>
    /// A robber car is a traffic car that cannot be entered, with carIndex -1. Car therefore
    /// returns before adding the kick and enter pieces, and this method adds HitsOnFollow and the
    /// VehicleFollowInput that the intro holds.
    /// </summary>
    static VehicleFollowInput Robber(string name, Transform parent, Vector3 position)
    {
        GameObject car = Car(name, parent, -1, true, false);
        car.transform.localPosition = position;
        car.AddComponent<HitsOnFollow>();
        return car.AddComponent<VehicleFollowInput>();
    }

    /// <summary>
    /// Course builds an inactive level root with the car spawn at its origin and the character
    /// spawn two units to its left. The timer fields take the values passed in.
    /// </summary>
    static StuntLevel Course(string name, bool timed, int rings, float time)
    {
        var level = Node(name, null, false).AddComponent<StuntLevel>();
        level.istimeBasedLevel = timed;
        level.noOfRings = rings;
        level.timeGiven = time;
        level.carSpawnPos = Place("CarSpawn", level.transform, Vector3.zero);
        level.charSpawnPos = Place("CharacterSpawn", level.transform, new Vector3(-2, 0, 0));
        // A timed level gets four rings and an untimed one three, at height 2 and every 30 units
        // ahead: z = 30, 60, 90 and, when timed, 120. In an untimed level the ring objects start
        // active with isActive false; in a timed level they start inactive with isActive true.
        level.allTriggers = Enumerable.Range(1, timed ? 4 : 3).Select(i =>
        {
            GameObject ring = Node("Ring" + i, level.transform, !timed);
            ring.transform.localPosition = new Vector3(0, 2, 30 * i);
            ring.AddComponent<BoxCollider>().isTrigger = true;
            // The AudioSource on the ring plays the trigger's Sound, a clip object named "ring".
            // triggerObj is the ring's own "Ring" child.
            ring.AddComponent<AudioSource>();
            var trigger = ring.AddComponent<StuntTrigger>();
            trigger.Sound = Art<AudioClip>("ring");
            trigger.triggerObj = Node("Ring", ring.transform);
            trigger.isActive = timed;
            return trigger;
        }).ToArray();
        return level;
    }

    // The camera, the fade and the HUD canvas every indoor scene holds; the managers when the scene is loaded alone.
    static Transform Indoors()
    {
        // !GameManager.Instance uses Unity's object test, which is true when no instance exists.
        // Loading an indoor scene alone therefore still gets its managers, while ones already
        // present are kept.
        if (!GameManager.Instance) BuildManagers();
        // The indoor camera has only a Camera, with no follow script.
        Node("Main Camera", null, true, "MainCamera").AddComponent<Camera>();
        Fade();
        GameObject canvas = Node("HUD");
        canvas.AddComponent<Canvas>();
        return canvas.transform;
    }

    static void Fade()
    {
        // The loading node starts hidden with its Fill bar, and the list of objects deleted on a
        // scene change is empty.
        var fade = Node("Fade").AddComponent<FadeInFadeOut>();
        fade.loading = Node("Loading", fade.transform, false);
        fade.fillBar = Ui<Image>("Fill", fade.loading.transform);
        fade.deletableObjsOnSceneChange = new GameObject[0];
    }

    static GameObject Walker()
    {
        // The indoor player is an active root actor tagged "Player", with a Rigidbody and a
        // capsule collider added to Actor's Animator.
        GameObject player = Actor("Player", null, true);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        return player;
    }

    static GameObject Actor(string name, Transform parent, bool active = false)
    {
        // Every actor gets an Animator. active defaults to false, so callers name the ones that
        // start visible.
        GameObject go = Node(name, parent, active);
        go.AddComponent<Animator>();
        return go;
    }

    static Camera Shot(string name, Transform parent)
    {
        // Cameras start inactive, so a scene script must switch one on to use it.
        return Node(name, parent, false).AddComponent<Camera>();
    }

    // A trigger the player walks into, with its marker as the first child.
    static T Spot<T>(string name, Transform parent, bool active = true) where T : Component
    {
        GameObject go = Node(name, parent, active);
        // The box is a trigger, so the player walks through it. The marker child comes before the
        // script is added.
        go.AddComponent<BoxCollider>().isTrigger = true;
        Node("Marker", go.transform);
        return go.AddComponent<T>();
    }

    static GameObject Exit(Transform parent)
    {
        GameObject go = Node("ExitTrigger", parent);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static Button Labelled(string name, Transform parent)
    {
        // The button starts hidden, but its Label child is active, so the label appears with the
        // button.
        var button = Ui<Button>(name, parent, false);
        Ui<Text>("Label", button.transform);
        return button;
    }

    // A shut menu page with buttons "Order1".."Order3", named as the bar HUDs read them.
    static GameObject Menu(string name, Transform parent)
    {
        // The page starts inactive; its three order buttons are active children, so they show
        // whenever the page does.
        var page = Ui<Image>(name, parent, false).gameObject;
        for (int i = 1; i <= 3; i++) Ui<Button>("Order" + i, page.transform);
        return page;
    }

    static GameObject[] Dishes(string name, Transform parent)
    {
        // The dishes are named name1 to name3, each inactive under the given parent.
        return Enumerable.Range(1, 3).Select(i => Node(name + i, parent, false)).ToArray();
    }
}
