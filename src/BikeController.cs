using WelviRa;
using UnityEngine;

public class BikeController : MonoBehaviour {

    //----------Private Variables-----------
    BikeControl bikeControl;                    //Reference to BikeControl Component
    ManagerOperations managerOperations;            //Reference to ManagerOperations
    float initialDrag;                          //Drag at the start of the game
    float initialMass;                          //Original mass of the car
    public SkinnedMeshRenderer playerMesh;
    public GameObject wifeOnBackSeat;
    public GameObject female1;
    public GameObject female2;
    [HideInInspector]
    public Rigidbody objectRigidbody;                //Reference to the Rigidbody component for turning on/off physics simulation
    //-------public Variables-----------------
    public Collider[] taggedColliders;  //Colliders to change to AITag or PlayerTag

    void Awake()
    {
        bikeControl = GetComponent<BikeControl>();

        objectRigidbody = GetComponent<Rigidbody>();

        // Neutral input from the start: no steering, no throttle and the handbrake on, so the bike
        // does not roll before anyone drives it.
        ResetVehicleControllerControls();
    }

    void Start()
    {
        //-------------Initialization------------
        managerOperations = ManagerOperations.instance;
        // Drag and mass are read here, before DisablePhysics runs, so they hold the prefab's
        // values.
        initialDrag = GetComponent<Rigidbody>().drag;           //Get the original value of the drag applied by the wheels
        initialMass = GetComponent<Rigidbody>().mass;           //Get the original value of the mass
        // Runs one second later, so a SetPhysicsState(true) made within that second is turned off
        // again.
        Invoke("DisablePhysics", 1f);                           //Disable the physics for the car. It will be activated once the player is selected.
    }

    public void ResetVehicleControllerControls()
    {
        SetVehicleControllerControls(0, 0, 1, true);
    }
    public void SetVehicleControllerControls(float steerInput, float throttleInput, float brakeInput, bool handbrakeInput)
    {
        // Throttle drives accelBack, and only the handbrake flag reaches bikeControl.brake.
        bikeControl.accelBack = throttleInput;
        bikeControl.steerAmount = steerInput;
        bikeControl.brake = handbrakeInput;
    }

    //Disable the physics for the car. The physics is required only for the game and can be turned off to save CPU power
    void DisablePhysics()
    {
        // The bike is hidden as well as frozen, because SetPhysicsState also switches the mesh.
        SetPhysicsState(false);
    }

    /// Change the state of the Physics for the Mono Script
    public void SetPhysicsState(bool status)
    {

        //Enable the Simple Script for the car to movement of the car
        bikeControl.enabled = status;

        //Enable or disable the mesh for the car's object
        playerMesh.enabled = status;

        //Toggle the state of the rididbody component
        GetComponent<Rigidbody>().isKinematic = !status;
    }

    /// Assign a tag called PlayerTag to the tagged colliders of the car
    public void AssignPlayerTag()
    {
        AssignTag(Constants.tagPlayerVehicle);
    }

    /// Assign a tag called ITSTag to the tagged colliders of the car
    public void AssignITSTag()
    {
        AssignTag(Constants.tagTrafficVehicle);
    }
    public void AssignTag(string newTag)
    {
        for (int i = 0; i < taggedColliders.Length; i++)
        {
            // Every entry must be non-null, and the tag must exist in the project's tag list or
            // Unity throws. The tag goes on the collider's GameObject, so colliders sharing one
            // object share the tag.
            taggedColliders[i].gameObject.tag = newTag;
        }
    }

}
