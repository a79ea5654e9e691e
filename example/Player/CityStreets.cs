// The city's streets: rides (tank, helicopter, a car for sale, a bike), the police cars' parts, the points police cars
// come from, a pedestrian path, a gangster among the pedestrians, and the ladies' following.
using UnityEngine;
using WelviRa;

public static partial class Scenes
{
    static void Streets(ManagerOperations ops, GameObject camera, GameObject policeCar)
    {
        camera.AddComponent<RTC_MainCamera>().enabled = false;

        GameObject tank = Node("Tank", null, true, "Tank");
        tank.transform.position = new Vector3(-10, 0, 10);
        tank.AddComponent<Rigidbody>();
        tank.AddComponent<BoxCollider>().isTrigger = true;
        var tankControl = tank.AddComponent<RTC_TankController>();
        tankControl.GetOutPosition = Place("GetOut", tank.transform, new Vector3(-3, 0, 0));
        tankControl.enabled = false;
        Place("Seat", tank.transform, new Vector3(0, 2, 0)).gameObject.AddComponent<CamIdentifier>();

        GameObject heli = Node("Helicopter", null, true, "Helicopter");
        heli.transform.position = new Vector3(10, 0, -10);
        heli.AddComponent<BoxCollider>().isTrigger = true;
        var heliControl = heli.AddComponent<HelicopterController>();
        heliControl.HelicopterModel = heli.AddComponent<Rigidbody>();
        heliControl.EnterPosition = Place("EnterPosition", heli.transform, new Vector3(-3, 0, 0));
        heliControl.IsOnGround = true;
        heliControl.enabled = false;
        Place("Seat", heli.transform, new Vector3(0, 1, 0)).gameObject.AddComponent<CamIdentifier>();
        heli.AddComponent<HelicopterFightHandler>().RightWingShootPoint = Node("RightWing", heli.transform);

        // Bought at its roadside sign; its door opens only to its owner.
        GameObject forSale = Car("CarForSale", null, -1, false, true);
        forSale.transform.position = new Vector3(-10, 0, -10);
        GameObject door = forSale.transform.Find("DriverDoor").gameObject;
        door.SetActive(false);
        GameObject sign = Node("SaleSign", forSale.transform);
        sign.AddComponent<BoxCollider>().isTrigger = true;
        var seller = sign.AddComponent<CarForSale>();
        seller.carStats = new VehicleStats { name = "Roadster", price = 3000, topspeed = 90, accel = 50, control = 30 };
        seller.driverDoor = door;

        // Rockets blast whatever is near; traffic cars take shots and blasts.
        ops.RocketsPool.ObjectToPool.GetComponent<RocketBehavior>().EffectingObjects = ~0;
        GameObject traffic = ops.trafficSpawner.transform.GetChild(0).gameObject;
        traffic.AddComponent<iTsVehicleHealth>();
        traffic.AddComponent<AimTarget>().aimTarget = Place("Centre", traffic.transform, new Vector3(0, 1, 0));

        ops.CopsPool.ObjectToPool.GetComponent<CharacterAIControl>().charBehavior = CharacterBehavior.shootAttack;
        var chase = policeCar.GetComponent<CarChaseBehaviour>();
        chase.IsPoliceCar = true;
        chase.CurrentCarState = CarStates.CHASING; // sent out, it sets off after the player
        // It stops (and its cops get out) within reach of PoliceBustingBehavior, which busts a player sitting still in a
        // car within 5 m of it; from 8 m off, a player waiting in his car was never busted.
        chase.DistanceToStop = 4.5f;
        chase.LeftDoor = Node("LeftDoorTween", policeCar.transform).AddComponent<TweenRotation>();
        chase.RightDoor = Node("RightDoorTween", policeCar.transform).AddComponent<TweenRotation>();
        chase.Driver = Node("PoliceDriver", policeCar.transform);
        chase.Driver.AddComponent<Animator>();
        chase.Rider = Node("PoliceRider", policeCar.transform);
        chase.Rider.AddComponent<Animator>();
        chase.Cop1Position = Place("Cop1", policeCar.transform, new Vector3(-2, 0, 0));
        chase.Cop2Position = Place("Cop2", policeCar.transform, new Vector3(2, 0, 0));
        var smart = policeCar.GetComponent<SmartAICar2_3>();
        smart.navigator = policeCar.GetComponent<UnityEngine.NavMeshAgent>();
        smart.Mechanics = policeCar.GetComponent<Rigidbody>();
        var lights = policeCar.GetComponent<PoliceLights>();
        lights.redLight = Node("Red", policeCar.transform, false);
        lights.blueLight = Node("Blue", policeCar.transform, false);
        lights.enabled = false;

        // Where police cars set off from (PoliceStation takes the farthest ones around the player and sets a car off
        // 2.5 m below: the signals stand that high above the road).
        foreach (Vector3 at in new[] { new Vector3(120, 2.5f, 0), new Vector3(0, 2.5f, -120) })
        {
            GameObject signal = Node("PoliceSignal", null);
            signal.layer = LayerMask.NameToLayer("MapSignals");
            signal.AddComponent<SphereCollider>().transform.position = at;
        }

        GameObject path = Node("PedestrianPath");
        var points = path.AddComponent<SWS.PathManager>();
        points.waypoints = new[] { Place("Point1", path.transform, new Vector3(50, 0, 0)), Place("Point2", path.transform, new Vector3(50, 0, 30)) };
        foreach (Transform point in points.waypoints)
        {
            point.tag = "PedistrianPoint";
            point.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        }
    }

    // Built after the player's car, whose driver door comes first: a bike parked beside it; the ladies who go out
    // with the player walk after him.
    static void Parked(ManagerOperations ops)
    {
        GameObject bike = Node("Bike", null, true, Constants.tagTrafficVehicle);
        bike.transform.position = new Vector3(4.5f, 0, 60);
        bike.AddComponent<Rigidbody>();
        bike.AddComponent<BikeControl>();
        var bikeControl = bike.AddComponent<CarController>();
        bikeControl.physType = PhysType.Bike_MSK;
        bikeControl.carIndex = -1;
        bikeControl.taggedColliders = new Collider[0];
        var assist = bike.AddComponent<BikeAssist>();
        assist.playerDriver = Rider("PlayerRider", bike.transform, false);
        assist.iTSDriver = Rider("TrafficRider", bike.transform, false);
        Node("DriverDoor", bike.transform, true, "DriverDoor").AddComponent<BoxCollider>().isTrigger = true;

        foreach (string name in new[] { "PedestrianFemale1", "PedestrianFemale2" })
        {
            GameObject lady = GameObject.Find("GTTTriggers").transform.Find(name).gameObject;
            lady.AddComponent<Rigidbody>();
            lady.AddComponent<CapsuleCollider>();
            lady.AddComponent<FollowPerson>().personController = ops.player;
            Node("Body", lady.transform).AddComponent<SkinnedMeshRenderer>();
        }
    }

    // A gangster among the pedestrians: he turns on a player who comes near or threatens him.
    static GameObject Gangster(Transform holder)
    {
        GameObject go = Pedestrian("Gangster", holder, false);
        var health = go.GetComponent<HealthEnemy>();
        health.isGangster = health.islookingForPlayer = true;
        return go;
    }

    static BikeDriver Rider(string name, Transform bike, bool active)
    {
        var rider = Node(name, bike).AddComponent<BikeDriver>();
        rider.driverAnim = Node("Body", rider.transform, active).AddComponent<Animator>();
        rider.driverRoot = rider.transform;
        return rider;
    }
}
