/*
 * Scene-wide helper for a circular play area centred on centerTransform. The instance is published
 * in OnEnable and cleared in OnDisable. The centre is captured in Awake, and the squared boundary
 * radii and the middle circle radius are computed in Start. Until Start runs, those values are
 * zero. Distances are measured on the XZ plane only. It also hosts delayed-destroy coroutines for
 * other objects, so those stop if this object is deactivated or destroyed first.
 */
using UnityEngine;
using System.Collections;

namespace WelviRa
{
	public class CommonMethods : MonoBehaviour 
	{
		public static CommonMethods instance;
		public Transform centerTransform;
		private Vector3 centerPosition;
		public float minHeight;
		public float outerBoundaryDistanceFromCenter;
		public float innerBoundaryDistanceFromCenter;
		private float outerBoundarySquareDistanceFromCenter;
		private float innerBoundarySquareDistanceFromCenter;
		[HideInInspector]public float circleDistanceFromCenter;
		public float sightDistance;
		
		void Start () 
		{
			outerBoundarySquareDistanceFromCenter = outerBoundaryDistanceFromCenter * outerBoundaryDistanceFromCenter;
			innerBoundarySquareDistanceFromCenter = innerBoundaryDistanceFromCenter * innerBoundaryDistanceFromCenter;
			// The circle lies midway between the boundaries. Example: inner 40 and outer 60 give
			// 50.
			circleDistanceFromCenter = (outerBoundaryDistanceFromCenter + innerBoundaryDistanceFromCenter) * 0.5f;
		}
		
		public void DestroyGameObjecUsingCoroutine(GameObject objectToBeDestroyed, float initialDelay)
		{
			StartCoroutine(DestroyGameObject(objectToBeDestroyed, initialDelay));
		}
		
		public IEnumerator DestroyGameObject(GameObject objectToBeDestroyed, float initialDelay)
		{
			yield return new WaitForSeconds(initialDelay);
			Destroy(objectToBeDestroyed);
		}
		
		/// <summary>
		/// Returns a point 20 degrees around the centre from the car's bearing, at the centre's
		/// height. Clockwise uses 1.1 times the circle radius and counterclockwise 0.9 times.
		/// Example: with radius 50 that is 55 or 45.
		/// </summary>
		public Vector3 NextLocation(bool isClockwise, Transform carTransform)
		{
			float angle = AngleFromCenter(carTransform);
			Vector3 location;
			
			if(isClockwise)
			{
				angle -= 20;
				angle = DegreeToRadian(angle);
				location = (1.1f * circleDistanceFromCenter) * new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
			}
			else
			{
				angle += 20;
				angle = DegreeToRadian(angle);
				location = (0.9f * circleDistanceFromCenter) * new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
			}
			
			location += centerPosition;
			return location;
		}
		
		public float DegreeToRadian(float degreeAngle)
		{
			return degreeAngle * Mathf.PI / 180;
		}
		
		/// <summary>
		/// Bearing from +x, 0 to 360; z below the centre mirrors Vector2.Angle's 0 to 180 result.
		/// </summary>
		public float AngleFromCenter(Transform carTransform)
		{
			Vector3 pos = carTransform.position - centerPosition;
			
			float angle = Vector2.Angle(new Vector2(1,0), new Vector2(pos.x, pos.z));
			if(pos.z < 0)
			{
				return 360 - angle;
			}
			else
			{
				return angle;
			}
		}

		public static bool RandomBool(float trueProbability)
		{
			// A probability of 0 or less never gives true, and one above 1 always does.
			if(Random.Range(0.0f, 1.0f) < trueProbability)
			{
				return true;
			}
			return false;
		}

		public bool IsWithInTheBoundries(Vector3 ObjectPos)
		{
			float distanceSquare = GetSquareDistanceFromCenter(ObjectPos);
			
			// Only the outer radius decides here. A point exactly on it counts as outside.
			if(distanceSquare < outerBoundarySquareDistanceFromCenter)
			{
				return true;
			}
			return false;
		}
		
		public float GetDistanceFromCenter(Vector3 positionToMeasure)
		{
			// Flattening y to the centre's height makes this a horizontal distance.
			positionToMeasure.y = centerPosition.y;
			return Vector3.Distance(positionToMeasure, centerPosition);
		}
		
		public float GetSquareDistanceFromCenter(Vector3 positionToMeasure)
		{
			return (centerPosition.x - positionToMeasure.x) * (centerPosition.x - positionToMeasure.x) + 
				(centerPosition.z - positionToMeasure.z)*(centerPosition.z - positionToMeasure.z);
		}
		
		public float GetSquareDistance(Vector3 position1, Vector3 position2)
		{
			return (position1.x - position2.x)*(position1.x - position2.x) +
				(position1.z - position2.z)*(position1.z - position2.z);
		}
		
		void Awake()
		{
			centerPosition = centerTransform.position;
		}
		
		void OnEnable()
		{
			// A second instance logs an error and leaves the first one published.
			if(instance == null)
			{
				instance = this;
			}
			else
			{
				Debug.LogError("Unexpected: reference to CommonMethods already exists.");
				return;
			}
		}
		
		void OnDisable()
		{
			// Only the published instance clears the reference, so disabling a duplicate does not
			// remove the real one.
			if(instance == this)
			{
				instance = null;
			}
			else
			{
				Debug.LogError("Unexpected: reference to CommonMethods is not 'this'.");
				return;
			}
		}
	}
}
