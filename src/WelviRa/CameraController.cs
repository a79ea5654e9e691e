/*
 * Moves the scene camera according to a mode. ChangeCameraType stores the mode and the target. For
 * FollowCar it hands control to the EVP vehicle camera; for every other mode it turns on the
 * third-person camera. LateUpdate then moves the camera itself only for FollowPerson, through
 * UpdateCamera, and for GivingRoundView, through RotateCamera; FollowCar and Idle leave it alone.
 * Both paths ease the camera toward a computed point with a damped Lerp and aim it at a point
 * above the target.
 */
using UnityEngine;
using EVP;

namespace WelviRa
{
	public class CameraController : MonoBehaviour {
		public CameraType   cameraType = CameraType.FollowPerson;
		public GameObject	spellFantasyPrefab;
		
		public Transform	targetToFollow;
		public Rigidbody	targetRigidBody;
		public Vector3		centerPositionForRoundView;

		public CameraValues cameraValuesForCar;
		public CameraValues	cameraValuesForPerson;
		public CameraValues cameraValuesForRoundView;
		public CameraValues	cameraValuesFromPersonToCar;

		private Vector3		currentLookAtPos;
		
		void Start () {

		}

		/// <summary>
		/// Call this before any following mode runs, because targetRigidBody is set only here and
		/// UpdateCamera reads its velocity.
		/// </summary>
		public void ChangeCameraType(CameraType newCameraType, Transform targetTransform)
		{
			cameraType = newCameraType;
			targetToFollow = targetTransform;
			targetRigidBody = targetToFollow.GetComponent<Rigidbody>();
			if(newCameraType == CameraType.GivingRoundView)
			{
				centerPositionForRoundView = targetTransform.position;
			}
			if(CameraType.FollowCar == newCameraType)
			{
				GetComponent<VehicleCameraController>().enabled = true;
				GetComponent<VehicleCameraController>().target = targetTransform;
				if(GetComponent<vThirdPersonCamera>())
				{
					GetComponent<vThirdPersonCamera>().enabled = false;
				}
			}
			else
			{
				GetComponent<VehicleCameraController>().enabled = false;
				GetComponent<vThirdPersonCamera>().enabled = true;
			}
		}

		void LateUpdate () {
			switch(cameraType)
			{
				case CameraType.FollowCar:
					break;
				case CameraType.FollowPerson:
					UpdateCamera(cameraValuesForPerson);
					break;
				case CameraType.GivingRoundView:
					// The orbit centre follows the target every frame, so the camera circles a
					// moving target rather than the spot where the mode began.
					centerPositionForRoundView = targetToFollow.position;
					RotateCamera(cameraValuesForRoundView);
					break;
				case CameraType.Idle:
					break;
				default:
					break;
			}
		}
		
		private void UpdateCamera(CameraValues cameraValues)
		{
			if(targetToFollow == null) 
			{
				return;
			}
			
			// Builds a level offset behind and above the target. Forward is flattened, scaled to
			// the distance, given a negative height and then negated. Example: forward (0,0,1),
			// distance 6 and height 2 give (0,-2,6), which becomes (0,2,-6).
			Vector3 targetForwardDirection = targetToFollow.forward;
			targetForwardDirection.y = 0;
			targetForwardDirection.Normalize();
			targetForwardDirection *= cameraValues.camDistanceFromTarget;
			targetForwardDirection.y = -cameraValues.camHeightAboveTarget;
			targetForwardDirection = -targetForwardDirection;

			if(UserPrefs.currentEpisode == 2)
			{
				targetForwardDirection = -targetToFollow.forward * cameraValues.camDistanceFromTarget + cameraValues.camHeightAboveTarget * targetToFollow.up;
			}

			// Only the speed along the target's backward axis counts, and only the part above 5,
			// scaled by 0.2. Example: a speed of 15 gives 2, which raises the camera by 2, moves
			// it 6 further back and lowers the look-at point by 2.
			float amountOfSpeed = Vector3.Dot(targetRigidBody.velocity, -targetToFollow.forward);
			amountOfSpeed = Mathf.Max(0, amountOfSpeed - 5);
			amountOfSpeed = 0.2f * amountOfSpeed;
			
			targetForwardDirection.y += amountOfSpeed;
			targetForwardDirection += (-targetToFollow.forward * amountOfSpeed * 3);
			
			Vector3 newCamPosition = targetToFollow.position + targetForwardDirection;

			if(UserPrefs.currentEpisode == 2)
			{
				// In episode 2 the camera is kept at least 15 high, and an x beyond 31.5 or below
				// -39.5 is snapped to 32 or -41.
				newCamPosition.y = Mathf.Max(15, newCamPosition.y);

				if(newCamPosition.x > 31.5f)
				{
					newCamPosition = new Vector3(32, newCamPosition.y, newCamPosition.z);
				}

				if(newCamPosition.x < -39.5f)
				{
					newCamPosition = new Vector3(-41, newCamPosition.y, newCamPosition.z);
				}
			}
			// Lerp clamps its factor at 1, so once deltaTime times damping reaches 1 the camera
			// jumps straight to the goal; a damping of 0 freezes it.
			transform.position = Vector3.Lerp(transform.position, newCamPosition, Time.deltaTime * cameraValues.damping);
			currentLookAtPos = targetToFollow.position + new Vector3(0, cameraValues.lookAtPointHeightAboveTarget - amountOfSpeed, 0);
			transform.LookAt(currentLookAtPos);
		}

		private void RotateCamera(CameraValues cameraValues)
		{
			// Each frame the goal is set 5 degrees clockwise of the camera's current bearing
			// around the centre, so the damped Lerp turns this into a steady orbit.
			Vector3 newCamPosition = centerPositionForRoundView + NextLocation(true, cameraValuesForRoundView) + 
				new Vector3 (0, cameraValues.camHeightAboveTarget, 0);

			transform.position = Vector3.Lerp(transform.position,newCamPosition, Time.deltaTime * cameraValues.damping);
			currentLookAtPos = centerPositionForRoundView + new Vector3(0, cameraValues.lookAtPointHeightAboveTarget, 0);
			transform.LookAt(currentLookAtPos);
		}

		private Vector3 NextLocation(bool isClockwise, CameraValues cameraValues)
		{
			float angle = AngleFromCenter(centerPositionForRoundView);
			Vector3 location;
			
			if(isClockwise)
			{
				angle -= 5;
				angle = DegreeToRadian(angle);
				location = cameraValues.camDistanceFromTarget * new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
			}
			else
			{
				angle += 5;
				angle = DegreeToRadian(angle);
				location = cameraValues.camDistanceFromTarget * new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
			}
			return location;
		}
		
		private float DegreeToRadian(float degreeAngle)
		{
			return degreeAngle * Mathf.PI / 180;
		}

		/// <summary>
		/// Vector2.Angle gives only 0 to 180, so offsets with negative z are mirrored to cover 0 to
		/// 360. Example: offset (0,0,-1) gives 90, which is returned as 270.
		/// </summary>
		private float AngleFromCenter(Vector3 centerPos)
		{
			Vector3 pos = transform.position - centerPos;
			
			float angle = Vector2.Angle(new Vector2(1, 0), new Vector2(pos.x, pos.z));
			if(pos.z < 0)
			{
				return 360 - angle;
			}
			else
			{
				return angle;
			}
		}
	}

	[System.Serializable]
	public class CameraValues
	{
		public float camDistanceFromTarget;
		public float camHeightAboveTarget;
		public float lookAtPointHeightAboveTarget;
		[Range(0, 100)]
		public float damping;
	}
}
