/*
 * Lets the player walk on foot and board or leave cars, bikes, tanks and helicopters, and records
 * which of these it is doing in personMode, which every per-frame method checks. Trigger callbacks
 * (EnteringDoorTrigger, RideOnTank, RideOnHelicopter) first choose the vehicle, then
 * SitButtonPressed enters or leaves it depending on the current mode. Entering parents the person
 * to the vehicle, hides the mesh, disables the animator and makes the body kinematic; leaving
 * undoes each of these. FixedUpdate turns keyboard, HUD and joystick input into walking or vehicle
 * controls, while Update changes the HUD button sprite according to vehicle speed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using System.Collections.Generic;
using CnControls;
using UnityEngine.AI;

namespace WelviRa
{

	/// <summary>
	/// Guarantees a ThirdPersonCharacter on the same object, which Start fetches and FixedUpdate
	/// moves while on foot.
	/// </summary>
	[RequireComponent(typeof (ThirdPersonCharacter) )]
	public class PersonController : MonoBehaviour
	{
        private ThirdPersonCharacter m_Character; // A reference to the ThirdPersonCharacter on the object
        private Transform m_Cam;                  // A reference to the main camera in the scenes transform
        private Vector3 m_CamForward;             // The current forward direction of the camera
        /// <summary>
        /// Desired world-space movement, rebuilt in FreeWalk each physics step from input and
        /// camera, then passed to both the character and the weapons handler.
        /// </summary>
        private Vector3 m_Move;

        /// <summary>
        /// Taken from the main camera in Start; it stays null when no main camera exists, so every
        /// use is guarded.
        /// </summary>
        private CameraController cameraController;

        /// <summary>
        /// Current state. FreeWalk, WalkTowardsCar, Busy and Drive decide what SitButtonPressed,
        /// Update and FixedUpdate do. Busy is set during door animations and matches no case in
        /// those switches, so input is ignored until the coroutine sets another state.
        /// </summary>
        public PersonMode personMode;

        /// <summary>
        /// Car or bike currently targeted. EnteringDoorTrigger sets it, and RideOnTank and
        /// RideOnHelicopter clear it, so Update, which checks it first, reaches the tank or
        /// helicopter branch.
        /// </summary>
        public CarController carControl;

        public RTC_TankController tankController;

        public HelicopterController heliController;

        private WeaponsHandler weaponsHandler;

        /// <summary>
        /// Indexed by the saved style numbers; setCharacterStyle activates only the matching entry.
        /// </summary>
        public GameObject[] beardStyles ;
        public GameObject[] hairStyles;

        public PlayerActions playerActions ;
        /// <summary>
        /// When true, FreeWalk stops passing movement to the weapons handler.
        /// </summary>
        public bool indoorActivity;


        /// <summary>
        /// SetPlayerMesh hides this mesh, together with items, while inside a vehicle.
        /// </summary>
        public SkinnedMeshRenderer personMesh;
        public GameObject items;
		/// <summary>
		/// Caches components and the camera. Without a main camera, walking falls back to world
		/// axes, and FixedUpdate keeps retrying Camera.main.
		/// </summary>
		private void Start ()
		{
            weaponsHandler = GetComponent<WeaponsHandler>();

            playerActions = GetComponent<PlayerActions>();
            // get the transform of the main camera
            if (Camera.main != null)
            {
                m_Cam = Camera.main.transform;
                cameraController = m_Cam.GetComponent<CameraController>();
            }
            else
            {
                Debug.LogWarning(
                    "Warning: no main camera found. Third person character needs a Camera tagged \"MainCamera\", for camera-relative controls.");
                // we use self-relative controls in this case, which probably isn't what the user wants, but hey, we warned them!
            }

            // get the third person character ( this should never be null due to require component )
            m_Character = GetComponent<ThirdPersonCharacter>();

            // Guarded because ManagerOperations may not exist; the joystick it shows feeds the
            // CnInputManager axes read in FreeWalk.
            if (ManagerOperations.instance)
            {
                ManagerOperations.instance.joystick.SetActive(true);
            }

            setCharacterStyle();
        }

        /// <summary>
        /// Shows only the beard and hair whose index equals the saved style; a saved index outside
        /// an array leaves every style in it hidden. For example, saved beard 2 with four beards
        /// activates beardStyles[2] and hides 0, 1 and 3.
        /// </summary>
        public void setCharacterStyle()
        {
            for (int i = 0; i < beardStyles.Length; i++)
            {
                if (i == PlayerDataController.Instance.playerData.GetPlayerBeardStyle())
                {
                    beardStyles[i].SetActive(true);
                }
                else
                {
                    beardStyles[i].SetActive(false);
                }
            }

            for (int i = 0; i < hairStyles.Length; i++)
            {
                if (i == PlayerDataController.Instance.playerData.GetPlayerHairStyle())
                {
                    hairStyles[i].SetActive(true);
                }
                else
                {
                    hairStyles[i].SetActive(false);
                }
            }
        }
        #region CarFunctions

        /// <summary>
        /// Ignored while already driving, so a second press does not run the boarding setup again.
        /// </summary>
        public void Sit_In_Tank()
        {
            if(personMode != PersonMode.Drive)
             RideTank();
        }

        /// <summary>
        /// One routine for both directions: true boards the tank and false leaves it, setting each
        /// value to its opposite. Boarding parents the person to the tank, moves it to the tank's
        /// CamIdentifier child, zeroes its rotation and hands the camera to RTC_MainCamera. Leaving
        /// unparents it at GetOutPosition and turns vThirdPersonCamera back on.
        /// </summary>
        private void RideTank( bool IsTankRide = true )
        {
            ManagerOperations.instance.HUD.EnterButtonSprite();
            ManagerOperations.instance.HUD.TankControls.SetActive(IsTankRide);
            // A kinematic person with a disabled capsule does not push the tank it is parented to;
            // the tank's own rigidbody becomes non-kinematic so it can be driven.
            GetComponent<Rigidbody>().isKinematic = IsTankRide;
            GetComponent<CapsuleCollider>().enabled = !IsTankRide;

            tankController.objectRigidbody.isKinematic  = !IsTankRide;

            personMode = IsTankRide ? PersonMode.Drive : PersonMode.FreeWalk ;

            // ride on tank 
            this.transform.parent  = IsTankRide ? tankController.transform : null;
            GetComponent<Animator>().enabled =!(IsTankRide);
            SetPlayerMesh(!IsTankRide);

            personMode = IsTankRide ? PersonMode.Drive : PersonMode.FreeWalk ;
            this.transform.position = IsTankRide ?   tankController.gameObject.GetComponentInChildren<CamIdentifier>().transform.position : tankController.GetOutPosition.position;
            if(IsTankRide)
                transform.eulerAngles = Vector3.zero;
            // Global flag that marks the player as being inside a tank.
            Constants.IsInTank = IsTankRide;
            tankController.enabled = IsTankRide;

            GameObject MainCamera = Camera.main.gameObject;
            MainCamera.GetComponent<vThirdPersonCamera>().enabled =  !IsTankRide;
            RTC_MainCamera tankCamera = MainCamera.GetComponent<RTC_MainCamera>();
            tankCamera.enabled =IsTankRide;
            // Called in both directions, so the tank camera keeps the tank as its target after
            // leaving, while the camera itself is disabled.
            tankCamera.SetTarget(tankController.transform.gameObject);
            if(tankController.gameObject.GetComponent<UtilityVehiclePathMaker>()) {
                // Invoke finds the method by its name string, so renaming MakeNewTankPath silently
                // stops this call; it runs 0.5 s later, not in this frame.
                Invoke("MakeNewTankPath" , 0.5f);
            }

        }

        private void MakeNewTankPath () {
            tankController.gameObject.GetComponent<UtilityVehiclePathMaker>().MakePath();
        }

        private void MakeNewCarPath() {
            carControl.gameObject.GetComponent<UtilityVehiclePathMaker>().MakePath();
        }


        /// <summary>
        /// Works like RideTank for helicopters but keeps the single vThirdPersonCamera, changing
        /// its target and distance: 14 units behind the helicopter, 3.3 behind the person. Leaving
        /// puts the person at EnterPosition.
        /// </summary>
        private void RideHelicopter(bool IsHelicopterRide)
        {
            ManagerOperations.instance.HUD.EnterButtonSprite();
            ManagerOperations.instance.HUD.HelicopterControls.SetActive(IsHelicopterRide);
            heliController.GetComponent<Rigidbody>().isKinematic = !IsHelicopterRide;

            personMode = IsHelicopterRide ? PersonMode.Drive : PersonMode.FreeWalk;
            GetComponent<Rigidbody>().isKinematic = IsHelicopterRide;
            GetComponent<CapsuleCollider>().enabled = !IsHelicopterRide;

            this.transform.parent = IsHelicopterRide ? heliController.transform : null;
            GetComponent<Animator>().enabled = !(IsHelicopterRide);
            SetPlayerMesh(!IsHelicopterRide);

            personMode = IsHelicopterRide ? PersonMode.Drive : PersonMode.FreeWalk;
            this.transform.position = IsHelicopterRide ? heliController.gameObject.GetComponentInChildren<CamIdentifier>().transform.position : heliController.EnterPosition.position;
            Constants.IsInHelicopter = IsHelicopterRide;
            heliController.enabled = IsHelicopterRide;

            GameObject MainCamera = Camera.main.gameObject;
            Transform targetTransform = IsHelicopterRide ? heliController.transform : transform;

            vThirdPersonCamera camera = MainCamera.GetComponent<vThirdPersonCamera>();
            camera.SetTarget(targetTransform);
            camera.defaultDistance = IsHelicopterRide ? 14 : 3.3f;
            
        }

        public void GetInHelicopter()
        {
            RideHelicopter(true);
        }

        /// <summary>
        /// Hides or shows the body mesh and the carried items together.
        /// </summary>
        public void SetPlayerMesh(bool isEnable)
        {
            personMesh.gameObject.SetActive(isEnable);
            items.SetActive(isEnable);
        }

        public void GetOutOfHelicopter()
        {
            RideHelicopter(false);
        }
        public void GetOutOfTank()
        {
            RideTank(false);
        }

        /// <summary>
        /// Entry point for the HUD button; the flags say which vehicle type the press refers to. In
        /// FreeWalk it boards a tank, helicopter, bike or car. In Drive it first sets Busy, so
        /// further presses match no case, and then leaves the vehicle. In WalkTowardsCar it cancels
        /// the approach.
        /// </summary>
        public void SitButtonPressed( bool isBike = false , bool IsTank =  false , bool IsHelicopter = false )
        {
            switch(personMode)
            {
                case PersonMode.FreeWalk:
                if( IsTank )
                {
                    Sit_In_Tank();
                }
                else
                if (IsHelicopter)
                {
                    RideHelicopter(true);
                }
                else
                {
                    // Bikes are mounted at once, with no door animation, and the music is muted;
                    // cars get physics turned on and extra objects hidden, and then the door
                    // sequence starts.
                    if (carControl.physType == PhysType.Bike_MSK)
                    {
                        SoundManager.Instance.MuteMusic();
                        RideOnBike();
                        AssignBikeValues();
                    }
                    else
                    {
                        carControl.SetPhysicsState(true);
                        if (carControl.gameObject.GetComponent<ExtraVehicleObjects>())
                        {
                            carControl.gameObject.GetComponent<ExtraVehicleObjects>().HideExtraObjects();
                        }
                        AssignCarValues();
                        CheckForNearestCarAndEnterit();
                    }
                    if (UserPrefs.currentLevel == 1)
                    {
                        GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:EnterCar_FreeWalk");
                    }
                }
                    break;

                case PersonMode.Drive:
                // Busy lasts until the exit ends: the tank and helicopter paths, ExitFromBike and
                // GetOutCat each set FreeWalk when done.
                personMode = PersonMode.Busy;
                ManagerOperations.instance.HUD.ToggleButtonForSit(personMode);
                if( IsTank )
                {
                    Debug.Log("Tank");
                    GetOutOfTank();
                }
                else
                if (IsHelicopter)
                {
                    GetOutOfHelicopter();
                }
                else
                {
                    // Traffic cars get their AI driving components back, so a car left behind
                    // rejoins traffic; other vehicles have physics turned off and their controls
                    // reset.
                    if(carControl.GetComponent<TSCarControl>())
                    {
                        carControl.GetComponent<TSCarControl>().enableWithDistance = true ;
                        carControl.GetComponent<TSCarControl>().enabled = true ;
                        carControl.GetComponent<TSTrafficAI>().enabled = true;
                        carControl.GetComponent<TSNavigation>().enabled = true;
                        carControl.isAICar = true;
                    }
                    else
                    {
                        carControl.SetPhysicsState(false);
                        carControl.ResetVehicleControllerControls();
                    }
                    if (UserPrefs.currentLevel == 1)
                    {
                        GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:EnterCar_Drive");
                    }
                    if(carControl.physType == PhysType.Bike_MSK)
                    {
                        SoundManager.Instance.UnMuteMusic();
                        ExitFromBike();
                    }
                    else
                        StartCoroutine(GetOutCat());
                }

                break;

                // A press while walking to the door cancels the approach; with isBike set it only
                // logs an error before returning to FreeWalk.
                case PersonMode.WalkTowardsCar:
                if (isBike)
                {
                    Debug.LogError("SitButtonPressed: WalkTowardsCar");
                }
                else
                {
                    carControl.ResetVehicleControllerControls();
                }
                personMode = PersonMode.FreeWalk;
                break;
            }
        }

        public void StopWalkingTowardsCar()
        {
            carControl.ResetVehicleControllerControls();
            personMode = PersonMode.FreeWalk;
        }

        /// <summary>
        /// Called on entering a car's door trigger; stores the car that SitButtonPressed will use
        /// and shows the enter button.
        /// </summary>
        public void EnteringDoorTrigger(CarController newCarControl)
        {
            carControl = newCarControl;
            ManagerOperations.instance.HUD.EnterButtonSprite();
            
        }

        public void ExitingDoorTrigger()
        {
            ManagerOperations.instance.HUD.stopButtonSprite();
        }

        /// <summary>
        /// Chooses the tank for the next sit press and shows the enter button.
        /// </summary>
        public void RideOnTank(RTC_TankController tank)
        {
            carControl = null;
            tankController = tank;
            ManagerOperations.instance.HUD.EnterButtonSprite();
        }

        /// <summary>
        /// Clears both other vehicle fields, so Update's speed check reads the helicopter.
        /// </summary>
        public void RideOnHelicopter(HelicopterController controller)
        {
            carControl = null;
            tankController = null;
            heliController = controller;
            ManagerOperations.instance.HUD.EnterButtonSprite();
        }

        /// <summary>
        /// While driving, keeps the person's local rotation at zero inside the vehicle and shows
        /// the exit sprite only when the vehicle is almost still. A sqrMagnitude under 1 means a
        /// speed below 1 unit per second: velocity (0.6, 0, 0.6) gives 0.72 and allows exit, while
        /// (1, 0, 1) gives 2 and shows the stop sprite.
        /// </summary>
        private void Update()
        {
            if(personMode == PersonMode.Drive)
            {
                transform.localEulerAngles = Vector3.zero;
                if (ManagerOperations.instance)
                {
                    if (carControl != null)
                    {
                        if (carControl.objectRigidbody.velocity.sqrMagnitude < 1)
                        {
                            ManagerOperations.instance.HUD.ExitButtonSprite();
                        }
                        else
                        {
                            ManagerOperations.instance.HUD.stopButtonSprite();
                        }
                    }
                    else if (tankController != null)
                    {
                        if (tankController.objectRigidbody.velocity.sqrMagnitude < 1)
                        {
                            ManagerOperations.instance.HUD.ExitButtonSprite();
                        }
                        else
                        {
                            ManagerOperations.instance.HUD.stopButtonSprite();
                        }
                    }
                    else if (heliController != null)
                    {
                        if (heliController.HelicopterModel.velocity.sqrMagnitude < 1)
                        {
                            ManagerOperations.instance.HUD.ExitButtonSprite();
                        }
                        else
                        {
                            ManagerOperations.instance.HUD.stopButtonSprite();
                        }
                    }
                }
            }
        }

        public void RideOnTank()
        {
        }

        /// <summary>
        /// Mounts a bike at once. A visible traffic rider is kicked off, the player rider is
        /// enabled and traffic AI is switched off, then the person is hidden, made kinematic and
        /// parented to the bike with its local rotation reset.
        /// </summary>
        private void RideOnBike()
        {
            if (carControl.GetComponent <BikeAssist>())
            {
                if (carControl.GetComponent<BikeAssist>().iTSDriver.driverAnim.gameObject.activeSelf && carControl.GetComponent<KickDriver>())
                {
                    carControl.GetComponent<KickDriver>().PerformAction();
                }
                carControl.GetComponent<BikeAssist>().EnablePlayerDriver();
            }

            if (carControl.GetComponent<TSCarControl>())
            {
                carControl.GetComponent<TSCarControl>().enabled = false;
                carControl.GetComponent<TSTrafficAI>().enabled = false;
                carControl.GetComponent<TSNavigation > ().enabled = false;
                carControl.isAICar = false;
            }
            GetComponent<DoorHelper>().carTriggerCount = 0;
            carControl.AssignPlayerTag();
            DisableColliderAndGravity();
            if (cameraController)
            {
                cameraController.ChangeCameraType(CameraType.FollowCar, carControl.transform);
            }
            if (ManagerOperations.instance)
            {
                ManagerOperations.instance.SwitchInputMethod(true);
            }
            transform.SetParent(carControl.transform);
            transform.localRotation = Quaternion.identity;
            SetPlayerMesh(false);
            GetComponent<Animator>().enabled = false;
            carControl.SetPhysicsState(true);
            personMode = PersonMode.Drive;

        }

        /// <summary>
        /// Takes over the car. A traffic car loses its AI components, and every fourth takeover (4,
        /// 8, 12, ...) alerts all police cars. The person is then placed at the outside-door point
        /// and boarding begins.
        /// </summary>
        private void CheckForNearestCarAndEnterit()
        {
            GetComponent<DoorHelper>().carTriggerCount = 0;

            if (carControl.GetComponent<TSCarControl>())
            {
                if (carControl.GetComponent<KickDriver>())
                {
                    carControl.GetComponent<KickDriver>().PerformAction();
                }
                carControl.GetComponent<TSCarControl>().enabled = false;
                carControl.GetComponent<TSTrafficAI>().enabled = false;
                carControl.GetComponent<TSNavigation>().enabled = false;
                carControl.isAICar = false;
                Constants.CarsSnatched++;
                if (Constants.CarsSnatched % 4 == 0)
                {
                    PoliceStation.instance.AlertAllPoliceCars();
                }
            }
            
            carControl.AssignPlayerTag();
            carControl.ResetVehicleControllerControls();
            transform.position = carControl.beforeDoorOpeningPos.position;
            // Within 1 unit, GetInCar starts now with state Busy; otherwise WalkTowardsCar lets
            // FixedUpdate start it on arrival.
            if (Vector3.Distance(transform.position, carControl.beforeDoorOpeningPos.position) < 1)
            {
                StartCoroutine(GetInCar());
                personMode = PersonMode.Busy;
            }
            else
            {
                personMode = PersonMode.WalkTowardsCar;
            }
        }

        /// <summary>
        /// Boarding animation: waits 0.4 s after opening the door, moves from the outside-door pose
        /// to afterDoorOpeningPos in about 0.5 s and then to driversPos in about 0.33 s, closes the
        /// door and waits 0.3 s before switching to Drive, about 1.5 s in all. The poses are local
        /// to the car, so the person follows the car if it moves.
        /// </summary>
        IEnumerator GetInCar()
        {
            DisableColliderAndGravity();
            if (cameraController)
            {
                cameraController.ChangeCameraType(CameraType.FollowCar , carControl.transform);
            }
            if (ManagerOperations.instance)
            {
                ManagerOperations.instance.SwitchInputMethod(true);
            }
            GetComponent<Animator>().SetBool("InCar", true);
            carControl.OpenDoor();
            carControl.objectRigidbody.drag = 0;
            if(carControl.beforeDoorOpeningPos.GetComponent<Collider>())
            {
                // The door point's collider stays off while inside; GetOutCat turns it back on.
                carControl.beforeDoorOpeningPos.GetComponent<Collider>().enabled = false ;
            }
            transform.SetParent(carControl.transform);
            transform.eulerAngles = Vector3.zero;
            transform.localPosition  = carControl.beforeDoorOpeningPos.localPosition;

            Vector3 currentPos = transform.localPosition;
            Quaternion currentRot = transform.localRotation;

            Vector3 nextPos = carControl.afterDoorOpeningPos.localPosition;
            Quaternion nextRot = carControl.afterDoorOpeningPos.localRotation;
           

            yield return new WaitForSeconds(0.4f);

            float timer = 0;
            while (timer < 1)
            {
                // timer grows by twice the frame time, so it reaches 1 after about 0.5 s at any
                // frame rate (about 30 frames at 60 fps). Lerp clamps values above 1, so the last
                // step lands exactly on the target.
                timer += (Time.deltaTime) * 2;
                transform.localPosition = Vector3.Lerp(currentPos, nextPos, timer);
                transform.localRotation = Quaternion.Lerp(currentRot, nextRot, timer);
                yield return null;
            }


            currentPos = carControl.afterDoorOpeningPos.localPosition;
            currentRot = carControl.afterDoorOpeningPos.localRotation;

            nextPos = carControl.driversPos.localPosition;
            nextRot = carControl.driversPos.localRotation;
            

            timer = 0;
            while (timer < 1)
            {
                // Three times the frame time, so this leg takes about 0.33 s, roughly 20 frames at
                // 60 fps.
                timer += (Time.deltaTime) * 3 ;
                transform.localPosition = Vector3.Lerp(currentPos, nextPos, timer);
                transform.localRotation = Quaternion.Lerp(currentRot, nextRot, timer);
                yield return null;
            }
          


            
            carControl.CloseDoor();
            yield return new WaitForSeconds(0.3f);
            personMode = PersonMode.Drive;
            if (cameraController)
            {
                cameraController.cameraType = CameraType.FollowCar;
                cameraController.targetToFollow = carControl.transform;
                cameraController.ChangeCameraType(CameraType.FollowCar, carControl.transform);
            }
            if (ManagerOperations.instance)
            {
                ManagerOperations.instance.SwitchInputMethod(true);
                ManagerOperations.instance.HUD.ToggleButtonForSit(personMode);
            }
            SetPlayerMesh(false);
            GetComponent<Animator>().enabled =false;
            carControl.SetPhysicsState(true);
            if (carControl.gameObject.GetComponent<UtilityVehiclePathMaker>())
            {
                // Called by name after 0.5 s, the same way as the tank path.
                Invoke("MakeNewCarPath",0.5f);
            }
        }

       

        /// <summary>
        /// Dismounts at once: disables the bike's drivers if the player rider is shown, restores
        /// the person's mesh, animator and physics, unparents it upright and returns camera and
        /// input to walking.
        /// </summary>
        private void ExitFromBike()
        {
            if (carControl.GetComponent<BikeAssist>() && carControl.GetComponent<BikeAssist>().playerDriver.driverAnim.gameObject.activeSelf)
            {
                carControl.GetComponent<BikeAssist>().DisableAllDrivers();
            }
            SetPlayerMesh(true);
            GetComponent<Animator>().enabled = true;
            carControl.AssignITSTag();
            transform.SetParent(null);
            EnableColliderAndGravity();
            transform.rotation = Quaternion.identity;
            personMode = PersonMode.FreeWalk;
            if (cameraController)
            {
                cameraController.ChangeCameraType(CameraType.FollowPerson, transform);
            }
            ManagerOperations.instance.SwitchInputMethod(false);
            personMode = PersonMode.FreeWalk;
            ManagerOperations.instance.HUD.ToggleButtonForSit(personMode);
        }



        public void GetOutOfCar()
        {
            StartCoroutine(GetOutCat());
        }

        /// <summary>
        /// Reverse of GetInCar: moves from driversPos to afterDoorOpeningPos and then to
        /// beforeDoorOpeningPos, about 0.5 s each, before closing the door and detaching. The state
        /// becomes FreeWalk only at the end.
        /// </summary>
        public IEnumerator GetOutCat()
        {
            SetPlayerMesh(true);
            GetComponent<Animator>().enabled =true;
            GetComponent<Animator>().SetBool("InCar", false);
            carControl.OpenDoor();

            Vector3 currentPos = carControl.driversPos.localPosition;
            Quaternion currentRot = carControl.driversPos.localRotation;

            Vector3 nextPos = carControl.afterDoorOpeningPos.localPosition;
            Quaternion nextRot = carControl.afterDoorOpeningPos.localRotation;

            float timer = 0;
            while (timer < 1)
            {
                timer += (Time.deltaTime) * 2;
                transform.localPosition = Vector3.Lerp(currentPos, nextPos, timer);
                transform.localRotation = Quaternion.Lerp(currentRot, nextRot, timer);
                yield return null;
            }


            currentPos = carControl.afterDoorOpeningPos.localPosition;
            currentRot = carControl.afterDoorOpeningPos.localRotation;

            nextPos = carControl.beforeDoorOpeningPos.localPosition;
            nextRot = carControl.beforeDoorOpeningPos.localRotation;
            

            timer = 0;
            while (timer < 1)
            {
                timer += (Time.deltaTime) * 2;
                transform.localPosition = Vector3.Lerp(currentPos, nextPos, timer);
                transform.localRotation = Quaternion.Lerp(currentRot, nextRot, timer);
                yield return null;
            }
            yield return null;

            carControl.CloseDoor();
            

            if (carControl.beforeDoorOpeningPos.GetComponent<Collider>())
            {
                carControl.beforeDoorOpeningPos.GetComponent<Collider>().enabled = true;
            }
           
            transform.SetParent(null);

            // Keeps only the yaw after unparenting, so a tilted car does not leave the person
            // leaning; for example (10, 90, 5) becomes (0, 90, 0).
            Vector3 tempEulerAngles = transform.eulerAngles;
            tempEulerAngles.x = 0;
            tempEulerAngles.z = 0;

            transform.eulerAngles = tempEulerAngles;


            EnableColliderAndGravity();
            personMode = PersonMode.FreeWalk;
            carControl.AssignITSTag();
            if (cameraController)
            {
                cameraController.ChangeCameraType(CameraType.FollowPerson, transform);
            }
            ManagerOperations.instance.SwitchInputMethod(false);
            ManagerOperations.instance.HUD.ToggleButtonForSit(personMode);
        }

        /// <summary>
        /// Steering value kept between physics steps.
        /// </summary>
        private float inputH;
        /// <summary>
        /// Each physics step reads input for the current mode: WalkTowardsCar waits for arrival,
        /// Drive builds vehicle controls, FreeWalk moves the character, and Busy does nothing.
        /// </summary>
        private void FixedUpdate()
		{
            switch (personMode)
            {
                   
                case  PersonMode.WalkTowardsCar :
                    // A squared distance under 2 means within about 1.41 units of the outside-door
                    // point.
                    if (Vector3.SqrMagnitude(transform.position - carControl.beforeDoorOpeningPos.position) < 2)
                    {
                        StartCoroutine(GetInCar());
                        personMode = PersonMode.Busy;
                        ManagerOperations.instance.HUD.ToggleButtonForSit(personMode);
                    }

                    break;

                case PersonMode.Drive :
                    // Throttle is 1 for W or the HUD accelerator, -1 for S or brake, and 0
                    // otherwise; the accelerator wins when both are held.
                    float inputV = 0;
                    if (Input.GetKey(KeyCode.W) || HUDMenuEventListner.isAccel)
                    {
                        inputV = 1f;
                    }
                    else if (Input.GetKey(KeyCode.S) || HUDMenuEventListner.isBrakePressed)
                    {
                        inputV = -1f;
                    }
                    else
                    {
                        inputV = 0f;
                    }

                    // accelerometerFactor 2 chooses digital steering at full ±1; any other value
                    // uses HUDMenuEventListner.steerPressedTime as the steer value.
                    if(UserPrefs.accelerometerFactor == 2)
                    {
                        if (Input.GetKey(KeyCode.D) || HUDMenuEventListner.isRight)
                        {
                            inputH = Mathf.MoveTowards(inputH , 1, Time.fixedDeltaTime);
                            inputH = 1;
                        }
                        else if (Input.GetKey(KeyCode.A) || HUDMenuEventListner.isLeft)
                        {
                            inputH = Mathf.MoveTowards(inputH, -1, Time.fixedDeltaTime);
                            inputH = -1;

                        }
                        else
                        {
                            inputH = Mathf.MoveTowards(inputH, 0, 4 * Time.fixedDeltaTime);
                            inputH = 0f;
                        }
                    }
                    else
                    {
                        inputH = HUDMenuEventListner.steerPressedTime;
                    }
                    

                    // set the car controls

                    if (Constants.userCanControl)
                    {
                    if(carControl)
                    {
                        // A negative product means the input opposes the car's forward motion. For
                        // example, holding S (-1) while moving forward at 3 units per second gives
                        // -3, which is below -0.1, so 1 is passed as the third value instead of 0.
                        if(inputV * Vector3.Dot(carControl.objectRigidbody.velocity , carControl.transform.forward) < -0.1f )
                        {
                            carControl.SetVehicleControllerControls(inputH, inputV, 1, 0);
                        }
                        else
                        {
                            carControl.SetVehicleControllerControls(inputH, inputV,0,0);
                        }
                            }
                    }
                    else if(carControl)
                    {
                        // Without user control the car gets zero steer and throttle, with 1 in the
                        // last two values.
                        carControl.SetVehicleControllerControls(0,0,1, 1);
                    }

                    break;

                case  PersonMode.FreeWalk:
                    float h = 0;
                    float v = 0;
                    if (HUDMenuEventListner.isAccel)
                    {
                        v = 1f;
                    }
                    else if (HUDMenuEventListner.isBrakePressed)
                    {
                        v = -1f;
                    }
                    else
                    {
                        v = 0f;
                    }
                    if (HUDMenuEventListner.isRight)
                    {
                        h =1;
                    }
                    else if (HUDMenuEventListner.isLeft)
                    {
                        h = -1;
                    }
                    else
                    {
                        h = 0;
                    }

                    // The joystick axes from CnInputManager give the final h and v used below.
                    h = CnInputManager.GetAxis("Horizontal");
                    v = CnInputManager.GetAxis("Vertical");


                    // Walking halves the input, so a full stick of 1 becomes 0.5.
                    if (!UserPrefs.isRun)
                    {
                        v *= 0.5f;
                        h *= 0.5f;
                    }
                    bool crouch = Input.GetKey(KeyCode.C);

                    // calculate move direction to pass to character
                    if (m_Cam != null)
                    {
                        // calculate camera relative direction to move:
                        m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
                        m_Move = v*m_CamForward + h*m_Cam.right;
                    }
                    else
                    {
                        // we use world-relative directions in the case of no main camera
                        m_Move = v*Vector3.forward + h*Vector3.right;

                        // Looks for the main camera again, so camera-relative control resumes once
                        // one exists.
                        if (Camera.main)
                        {
                            m_Cam = Camera.main.transform;
                        }
                    }

                    // pass all parameters to the character control script
                    if (Constants.userCanControl)
                    {
                        // Without user control the character still gets a Move call, with zero
                        // movement.
                        m_Character.Move(m_Move, false, false);
                    }
                    else
                    {
                        m_Character.Move(Vector3.zero, false, false);
                    }
                    if (weaponsHandler && !indoorActivity)
                    {
                        weaponsHandler.HandleUserInput(m_Move);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the current car upright and shifts it by up to 4 units at random along X and Z,
        /// keeping its height.
        /// </summary>
        public void ResetVehicle()
        {
            if(carControl)
            {
                carControl.transform.rotation = Quaternion.identity;
                carControl.transform.position += new Vector3(UnityEngine.Random.Range(-4f , 4f) , 0 , UnityEngine.Random.Range(-4f, 4f));
            }
        }
        /// <summary>
        /// Used while the person rides inside a vehicle; EnableColliderAndGravity restores the same
        /// three settings.
        /// </summary>
        private void DisableColliderAndGravity()
        {
            GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().isKinematic = true;
        }

        private void EnableColliderAndGravity()
        {
            GetComponent<CapsuleCollider>().enabled = true;
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
        }

    #endregion

        /// <summary>
        /// Bike camera: closer and lower than the car settings in AssignCarValues (distance 4.17 vs
        /// 6.5, height 2.22 vs 3), with faster rotation damping.
        /// </summary>
        private void AssignBikeValues()
        {
            if (Camera.main)
            {
                EVP.VehicleCameraController vCamera = Camera.main.GetComponent<EVP.VehicleCameraController>();
                if (vCamera)
                {
                    vCamera.smoothFollow.distance = 4.17f;
                    vCamera.smoothFollow.height = 2.22f;
                    vCamera.smoothFollow.viewHeightRatio = 0.5f;
                    vCamera.smoothFollow.rotationDamping = 6;

                }
            }
        }

        private void AssignCarValues()
        {
            if (Camera.main)
            {
                EVP.VehicleCameraController vCamera = Camera.main.GetComponent<EVP.VehicleCameraController>();
                if (vCamera)
                {
                    vCamera.smoothFollow.distance = 6.5f;
                    vCamera.smoothFollow.height = 3;
                    vCamera.smoothFollow.rotationDamping = 2;
                }
            }
        }
    }
}
