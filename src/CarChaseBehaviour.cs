/*
 * Runs a per-frame state machine that sends a car after the player and unloads its occupants when
 * it gets close. While chasing, it turns on whichever AI controller the mode selects. Once within
 * DistanceToStop, it turns following off, makes the body kinematic and starts a timed sequence:
 * the doors open, the occupants move to the two cop points and, for police cars, pooled cops spawn
 * there. OnEnable records the door angles and occupant positions, and ReNewCar restores them
 * before the car goes back to the police pool.
 */
using System.Collections;
using WelviRa;
using UI.Controller;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
public class CarChaseBehaviour : MonoBehaviour
{
    [SerializeField] public Transform Target;
    [SerializeField] public bool IsPoliceCar;
    [SerializeField] public Mode AIControllerMode;
    [SerializeField] public CarStates CurrentCarState;
    [SerializeField] public TweenRotation LeftDoor;
    [SerializeField] public TweenRotation RightDoor;
    [SerializeField] public GameObject Driver;
    [SerializeField] public GameObject Rider;
    [SerializeField] public float DistanceToStop;
    [SerializeField] public bool CanUseHeight;
    [SerializeField] public float Height;
    [SerializeField] public Transform Cop1Position;
    [SerializeField] public Transform Cop2Position;
    private VehicleFollowInput AIFollower;
    private NavMeshAgent navAgent;
    private CarController vehiclePhyX;
    private SmartAICar2_3 smartCarAI;
    private bool IsFollwing;
    private Vector3 leftDoorAngles;
    private Vector3 rightDoorAngles;
    private Vector3 driverPosition;
    private Vector3 riderPosition;
    /// <summary>
    /// Only the components for the Inspector-chosen mode are fetched, and the other mode's
    /// references stay null. AIControllerMode must therefore keep its value after Awake, or
    /// ToggleChase and FixRB would use a null controller.
    /// </summary>
    private void Awake()
    {
        if (AIControllerMode == Mode.VEHICLE_FOLLOW_INPUT)
        {
            navAgent = GetComponent<NavMeshAgent>();
            AIFollower= GetComponent<VehicleFollowInput>();
            vehiclePhyX = GetComponent<CarController>();
        }
        else
        {
            smartCarAI = GetComponent<SmartAICar2_3>();
        }
    }
    private void OnEnable()
    {
        // Each enabled car adds two to the shared police count, one for each occupant.
        Constants.AlivePoliceMen += 2;
        Debug.Log(Constants.AlivePoliceMen);
        AssignTarget();
        LeftDoor.enabled = false;
        RightDoor.enabled = false;
        // The snapshot is retaken on every enable, so ReNewCar restores the pose the car had when
        // it was last enabled.
        leftDoorAngles = LeftDoor.transform.eulerAngles;
        rightDoorAngles = RightDoor.transform.eulerAngles;
        driverPosition = Driver.transform.position;
        riderPosition = Rider.transform.position;
    }
    public void ReNewCar()
    {
        LeftDoor.enabled = false;
        RightDoor.enabled = false;
        LeftDoor.transform.eulerAngles = leftDoorAngles;
        RightDoor.transform.eulerAngles = rightDoorAngles;
        Driver.transform.position = driverPosition;
        Rider.transform.position  = riderPosition;
        // The occupants hidden at arrival sit in the car again, and it sets off once more when reused.
        Driver.SetActive(true);
        Rider.SetActive(true);
        CurrentCarState = CarStates.CHASING;
    }
    private void Update()
    {
        // ARRIVED has no per-frame work because PostArrival runs the arrival as a coroutine.
        // STATIC calls ToggleChase(false) on every frame it stays in that state.
        switch (CurrentCarState)
        {
            case CarStates.STATIC:
                Static();
                break;
            case CarStates.CHASING:
                Chase();
                break;
            case CarStates.ARRIVED:
                Arrive();
                break;
        }
    }
    /// <summary>
    /// The target goes straight to the mode's controller, and the Target field is left unchanged.
    /// </summary>
    public void SwitchStateToChase(Transform target)
    {
        CurrentCarState = CarStates.CHASING;
        switch (AIControllerMode)
        {
            case Mode.VEHICLE_FOLLOW_INPUT:
                AIFollower.targetTransform = target;
                break;
            case Mode.SMART_CAR_AI:
                smartCarAI.AssignTarget(new Transform[1]{target});
                break;
        }
    }
    /// <summary>
    /// The state change stops Update from calling Chase again, so the arrival coroutine starts once
    /// per arrival.
    /// </summary>
    public void SwitchToArrivedState()
    {
        CurrentCarState = CarStates.ARRIVED;
        if (IsFollwing)
        {
            ToggleChase(false);
        }
        StartCoroutine(PostArrival(2f));
    }
    private void AssignTarget()
    {
        Target = ManagerOperations.instance.player.transform;
    }
    private void Chase()
    {
        // Target is re-fetched from the manager whenever the reference is missing or destroyed, so
        // the distance check below always has a position to read.
        if (!Target)
        {
            AssignTarget();
        }
        if (CanUseHeight)
        {
            // This pins the car's height to Height on every chasing frame and keeps x and z.
            transform.position = new Vector3(transform.position.x, Height, transform.position.z);
        }
        if (!IsFollwing)
        {
            // IsFollwing makes sure the controller and rigidbody are switched only on the first
            // chasing frame, not on every frame.
            ToggleChase(true);
        }
        if (HasReachedDestination())
        {
            SwitchToArrivedState();
        }
    }
    private bool HasReachedDestination()
    {
        // For example, with DistanceToStop 10 and the player 8 units away, this returns true and
        // the car arrives.
        return Vector3.Distance(Target.position, transform.position) <= DistanceToStop;
    }
    private void ToggleChase(bool chase)
    {
        switch (AIControllerMode)
        {
            case Mode.VEHICLE_FOLLOW_INPUT:
                AIFollower.targetTransform = chase?Target:null;
                AIFollower.enabled = chase;
                const float timeToWait = 0;
                // Turning chase off makes the body kinematic, so physics no longer moves the car.
                // Turning it on clears that flag again.
                StartCoroutine(FixRB(!chase,timeToWait));
                break;
            case Mode.SMART_CAR_AI:
                smartCarAI.AssignTarget(new Transform[1] { chase?Target:null });
                smartCarAI.enabled = chase;
                smartCarAI.navigator.enabled = chase;
                StartCoroutine(FixRB(!chase, 0));
                break;
        }
        IsFollwing = chase;
        // The lights run only while the car is chasing.
        if (IsPoliceCar &&GetComponent<PoliceLights>())
        {
            GetComponent<PoliceLights>().enabled = chase;
        }
    }

    /// <summary>
    /// With WaitTime 2, the doors open at 2 s and the exit animations start at 3.5 s. The occupants
    /// move to the cop points at 4.6 s, and the cops spawn at 5.3 s.
    /// </summary>
    public IEnumerator PostArrival(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        LeftDoor.GetComponent<TweenRotation>().enabled = true;
        RightDoor.GetComponent<TweenRotation>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        Driver.GetComponent<Animator>().SetTrigger("GetOutOfCar");
        Rider.GetComponent<Animator>().SetTrigger("GetOutOfCar");
        yield return new WaitForSeconds(1.1f);
        if (Driver)
        {
            Driver.transform.position = Cop1Position.position;
        }
        if (Rider)
        {
            Rider.transform.position = Cop2Position.position;
        }
        yield return new WaitForSeconds(0.7f);
        if (Cop1Position)
        {
            if (IsPoliceCar)
            {
                SpawnEnemy(Cop1Position);
            }

            // The occupant model is hidden and the pooled cop spawned at the same point takes its
            // place.
            Driver.SetActive(false);
        }

        if (Cop2Position)
        {
            if (IsPoliceCar)
            {
                SpawnEnemy(Cop2Position);
            }

            Rider.SetActive(false);
        }
        Debug.Log("Spawn them here");
    }

    public void DestroyCar()
    {
        // The car is restored before it goes back to the pool, so a reused car starts chasing with
        // its doors shut and both occupants inside.
        ReNewCar();
        PoliceStation.instance.PoliceCars.DestroyObject(gameObject, 0);
    }

    private void SpawnEnemy(Transform Point)
    {
        // The spawned cop is aimed at this car's Target and registered with the police station's
        // followers.
        var go=ManagerOperations.instance.CopsPool.Instantiate(Point.position, Point.rotation);
        go.GetComponent<CharacterAIControl>().targetTransform = Target;
        go.GetComponent<CharacterAIControl>().enabled = true;
        go.GetComponent<CharacterAIControl>().ReCalculateShootingDistance();
        go.GetComponent<ThirdPersonCharacter>().AssignGroundCheckDistance(1);
        PoliceStation.instance.objectsFollowing.Add(go);
    }

    private IEnumerator FixRB(bool kinematic,float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        // Which rigidbody is used depends on the mode, matching the components fetched in Awake.
        var body = AIControllerMode == Mode.VEHICLE_FOLLOW_INPUT ? vehiclePhyX.objectRigidbody : smartCarAI.Mechanics;
        body.isKinematic = kinematic;
    }

    public void CopsProceeding()
    {
    }
    private void Arrive()
    {
    }
    private void Static()
    {
        ToggleChase(false);
    }
}
