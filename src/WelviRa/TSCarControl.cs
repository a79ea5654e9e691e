/*
 * Connects a TSTrafficAI to a CarController by subscribing to the AI's events. Steering, throttle
 * and brake updates go to the controller, and speed requests are answered from the rigidbody's
 * forward velocity. Control is hooked up in OnEnable. When enableWithDistance is set, it is
 * deferred until Update finds the player more than 25 units away. OnDisable unhooks the handlers.
 */
using UnityEngine;

namespace WelviRa
{
	[RequireComponent(typeof(CarController))]
	public class TSCarControl : MonoBehaviour
	{
		CarController carControl;
		TSTrafficAI trafficAI;
		Rigidbody myRB;
		bool isEnabled;

		public bool enableWithDistance;

		void Awake()
		{
			trafficAI = GetComponent<TSTrafficAI>();
			myRB = GetComponent<Rigidbody>();
			carControl = GetComponent<CarController>();
		}

		public void OnAIUpdate(float steering,  float brake, float throttle, bool isUpSideDown)
		{
			
			// Control input is dropped while the car is upside down.
			if(isUpSideDown)
			{
			}
			else
			{
				// The single brake value fills both of the controller's last two parameters.
				carControl.SetVehicleControllerControls(steering,  throttle, brake, brake);
			}
		}

		public void UpdateCarSpeed(out float carSpeed)
		{
			// Signed forward speed: reversing gives a negative value, and sideways sliding adds
			// nothing.
			carSpeed = Vector3.Dot(myRB.velocity, transform.forward);
		}

		void OnTurnLeft(bool isTurning)
		{

		}

		void OnTurnRight(bool isTurning)
		{

		}

		void Update()
		{
			if(!isEnabled)
			{
				if(enableWithDistance)
				{
					if(ManagerOperations.instance == null)
						return;

					// The car passes to the AI only once the player is over 25 units away. At that
					// point it is marked as no longer owned, and any BikeAssist driver is enabled.
					if(Vector3.Distance(transform.position,ManagerOperations.instance.player.transform.position) > 25)
					{
						DebugNew.LogError ("Enabling with distance !");
						GetComponent<KickDriver> ( ).isOwned = false;
						if(GetComponent<BikeAssist>())
							GetComponent<BikeAssist> ( ).EnableITSDriver ( );
						EnableControl();
					} else
						DebugNew.LogError ("distance not enough!");
				}
			}
		}

		void OnEnable()
		{
			if(enableWithDistance)
				return;

			EnableControl();
		}

		void OnDisable()
		{
			DisableControl();
		}

		void EnableControl()
		{
			// The guard stops the handlers from being subscribed twice, which would apply each AI
			// update twice.
			if(isEnabled)
				return;
			DebugNew.Log ("enabled: " + gameObject.name);

			isEnabled = true;
			if(trafficAI != null)
			{
				trafficAI.enabled = true;
				trafficAI.OnUpdateAI += OnAIUpdate;
				trafficAI.UpdateCarSpeed += UpdateCarSpeed;
				trafficAI.OnTurnLeft += OnTurnLeft;
				trafficAI.OnTurnRight += OnTurnRight;
			}

			// Clearing the flag makes later OnEnable calls enable control immediately.
			enableWithDistance = false;
		}

		void DisableControl()
		{
			if(!isEnabled)
				return;
			
			isEnabled = false;
			if(trafficAI != null)
			{
				trafficAI.OnUpdateAI -= OnAIUpdate;
				trafficAI.UpdateCarSpeed -= UpdateCarSpeed;
				trafficAI.OnTurnLeft -= OnTurnLeft;
				trafficAI.OnTurnRight -= OnTurnRight;
			}
		}
	}
}
