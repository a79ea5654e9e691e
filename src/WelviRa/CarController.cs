/*
 * Turns one set of driving inputs (steer, throttle, brake, handbrake) into calls on whichever of
 * three vehicle physics components physType selects. Awake caches that component and applies
 * resting controls. Start records drag and mass, then after one second switches physics off: the
 * component is disabled and the Rigidbody made kinematic. SetPhysicsState switches it back. Each
 * control update also feeds a stuck detector that can show the respawn button. Door swings and
 * vehicle tagging are handled here too.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;
using EVP;

namespace WelviRa
{
	public class CarController : MonoBehaviour 
	{
		private ManagerOperations managerOperations;
		public int carIndex;
		public bool driversCar = true;
		public PhysType physType = PhysType.RCK;
		public bool isAICar;
		public Transform leftDoor;
		public Transform driversPos;
		public float timeToOpenDoor = 1.0f;
		public float timeToCloseDoor = 1.0f;
		public Transform beforeDoorOpeningPos, afterDoorOpeningPos;
		private EVP.VehicleController vcEVP;
		private VehicleControl vcRCK;
		private BikeControl bcMSK;
		private float initialDrag;
		private float initialMass;
		public Transform targetTransform;
		private float angerMeasure;
		[HideInInspector]public Rigidbody objectRigidbody;
		private float currentForwardSpeedLimit;
		private float currentBackwardSpeedLimit;
		public Transform frontLeftCorner;
		public Transform backLeftCorner;
		public LookAtTarget arrow;
		public Collider[] taggedColliders;
		// Use this for initialization
		void Awake () 
		{
			// Only the component matching physType is cached; the other two stay null, so physType
			// must not change after Awake.
			switch(physType)
			{
			case PhysType.EVP:
				vcEVP = GetComponent<EVP.VehicleController>();
				break;
			case PhysType.RCK:
				vcRCK = GetComponent<VehicleControl>();
				break;
			case PhysType.Bike_MSK:
				bcMSK = GetComponent<BikeControl>();
				break;
			}
			// The Rigidbody has to be assigned before the reset, because
			// SetVehicleControllerControls calls CheckIfStuck, which reads its velocity.
			objectRigidbody = GetComponent<Rigidbody>();
			ResetVehicleControllerControls();
		}
		
		void Start () 
		{
			managerOperations = ManagerOperations.instance;

			initialDrag			= GetComponent<Rigidbody>().drag;
			initialMass			= GetComponent<Rigidbody>().mass;

			// packaging to add delay since EVP controller gets disabled in awake
			Invoke("DisablePhysics", 1.0f);
		}

		public void AssignTarget(Transform target)
		{
			targetTransform = target;
		}

		public void ResetVehicleControllerControls()
		{
			// Resting state: no steering and no throttle, with brake and handbrake fully on.
			SetVehicleControllerControls(0,0,1,1);
		}

		public void SetVehicleControllerControls(float steerInput, float throttleInput, float brakeInput, float handbrakeInput)
		{		
			if(driversCar)
			{
				CheckIfStuck(throttleInput);
				switch(physType)
				{
				case PhysType.EVP:
					vcEVP.steerInput = steerInput;
					vcEVP.throttleInput = throttleInput;
					vcEVP.brakeInput = brakeInput;
					vcEVP.handbrakeInput = handbrakeInput;
					break;
				case PhysType.RCK:
					// RCK takes throttle split by sign and ignores brake and handbrake. Example:
					// -0.6 gives accelFwd 0 and accelBack -0.6.
					vcRCK.accelFwd = Mathf.Max(0, throttleInput);
					vcRCK.accelBack = Mathf.Min(0, throttleInput);
					vcRCK.steerAmount = steerInput;
					break;
				case PhysType.Bike_MSK:
					bcMSK.accelBack = throttleInput;
					bcMSK.steerAmount = steerInput;
					// For the bike, throttle goes straight to accelBack, and either brake input
					// above 0.5 sets the brake flag.
					bcMSK.brake = (brakeInput > 0.5f || handbrakeInput > 0.5f);
					break;
				}
			}
		}

		private void CheckIfStuck(float throttleValue)
		{
			// Below 1 m/s, angerMeasure creeps 0.01 per call toward the throttle. At full throttle
			// it passes 0.99 after about 99 calls, which triggers the respawn button. Any real
			// movement resets it to 0.
			if(objectRigidbody.velocity.sqrMagnitude < 1f)
			{
				angerMeasure = Mathf.MoveTowards(angerMeasure, throttleValue, 0.01f);
				if(Mathf.Abs(angerMeasure) >= 0.99f)
				{
					RespawnPlayerButton();
					angerMeasure = 0f;
				}
			}
			else
			{
				angerMeasure = 0;
			}
		}
				
		public void RespawnPlayerButton()
		{
			// The button appears only while a PersonController is a child, meaning a person is
			// seated, and on each HUD that exists.
			if(GetComponentInChildren<PersonController>())
			{
				if(managerOperations)
				{
				    managerOperations.HUD.ShowRespawnButton();
				}

				if(StuntsManager.instance)
				{
				    StuntsManager.instance.hud.ShowRespawnButton();
				}
			}
		}

		public void OpenDoor()
		{
			if(driversCar && SoundManager.Instance)
			{
				SoundManager.Instance.PlayCarDoorOpen();			
			}
			StartCoroutine(DoorServant(2.0f, new Vector3(0, 0, 0), new Vector3(0, 60, 0)));
		}

		public void CloseDoor()
		{
			if(driversCar)
			{
				SoundManager.Instance.PlayCarDoorClose();
			}
			StartCoroutine(DoorServant(2.0f, new Vector3(0, 60, 0), new Vector3(0, 0, 0)));
		}

		/// <summary>
		/// The door angle advances by deltaTime times speed, so a speed of 2 finishes in about half
		/// a second. The door is snapped to the end rotation in case the last step overshoots.
		/// </summary>
		private IEnumerator DoorServant(float speed, Vector3 startLocalRotation, Vector3 endLocalRotation)
		{
			leftDoor.localEulerAngles = startLocalRotation;
			float t = 0f;
			while(t < 1f)
			{
				leftDoor.localEulerAngles = Vector3.Lerp(startLocalRotation, endLocalRotation, t);
				yield return null;
				t += Time.deltaTime * speed;
			}
			leftDoor.localEulerAngles = endLocalRotation;
		}

		private void TryMoveTowards(Vector3 targetPos)
		{
			Vector3 dirOfTravel = targetPos - transform.position;
			dirOfTravel.Normalize();
			
			float steerInput = 0;
			float throttleInput = 0;
			float brakeInput = 0;
			float handbrakeInput = 0;
			
			// Maps the sideways part of the heading to steering with asin, scaled to -1 to 1, then
			// doubles and clamps it. Example: a target 30 degrees to the right gives 0.5, then
			// 1/3, then 0.67. A target behind reverses the throttle and mirrors the steering.
			steerInput = Vector3.Dot(transform.right.normalized, dirOfTravel);
			steerInput = Mathf.Asin(steerInput) * 2 / Mathf.PI;
			if(Vector3.Dot(transform.forward.normalized, dirOfTravel) > 0)
			{
				throttleInput = 1;
			}
			else
			{
				throttleInput = -1;
				steerInput = -steerInput;
			}
			
			steerInput = Mathf.Clamp(steerInput * 2, -1, 1);
			
			SetVehicleControllerControls(steerInput, throttleInput, brakeInput, handbrakeInput);
		}
		
		void DisablePhysics()
		{
			SetPhysicsState(false);
		}

		public void SetPhysicsState(bool status)
		{
			// AI cars are left entirely as they are.
			if(isAICar)
			{
				return;
			}

			if(GTTSceneManager.instance.currentScene == SceneName.main)
			{
				if(arrow && GTTSceneManager.instance && GTTSceneManager.instance.currentScene == SceneName.main)
				{
					// The guide arrow shows only in the main scene, only up to level 1 and only
					// while physics is off.
					if(UserPrefs.currentLevel <= 1)
					{
						arrow.gameObject.SetActive(!status);
					}
					else
					{
						arrow.gameObject.SetActive(false);
					}

					if(managerOperations)
					{
					    arrow.SetTarget(managerOperations.player.transform);
					}
				}
			}
			else
			{
				if(arrow)
				{
					arrow.gameObject.SetActive(false);
				}
			}

			switch(physType)
			{
			case PhysType.EVP:
				vcEVP = GetComponent<EVP.VehicleController>();
				vcEVP.enabled = status;
				break;
			case PhysType.RCK:
				vcRCK = GetComponent<VehicleControl>();
				vcRCK.enabled = status;
				break;
			case PhysType.Bike_MSK:
				bcMSK = GetComponent<BikeControl>();
				bcMSK.enabled = status;
				break;
			}
			// Kinematic whenever physics is off, so the body holds still until it is re-enabled.
			GetComponent<Rigidbody>().isKinematic = !status;
		}
		
		void DisableCarPhysics()
		{
			// Makes the body almost immovable through drag and mass rather than kinematics; Start
			// records the original drag and mass.
			objectRigidbody.drag = 300;
			objectRigidbody.mass = 10000;
		}
		
		public void AssignPlayerTag()
		{
			AssignTag(Constants.tagPlayerVehicle);
		}

		public void AssignITSTag()
		{
			AssignTag(Constants.tagTrafficVehicle);
		}

		public void AssignTag(string newTag)
		{
			gameObject.tag = newTag;

			// Colliders on child objects need the same tag, so that tag checks on whatever was hit
			// still find the vehicle.
			for(int i=0; i<taggedColliders.Length; i++)
			{
				taggedColliders[i].gameObject.tag = newTag;
			}
		}
	}
}
