/*
 * When this trigger touches anything whose root is tagged Terrain, the tilt of the root object is
 * read. One frame later, if its pitch or roll lay between 20 and 340 degrees, the object is set
 * upright and its heading kept.
 */
using UnityEngine;
using System.Collections;

namespace WelviRa
{
	public class CarStanding : MonoBehaviour {

		/// <summary>
		/// Stops a second coroutine from starting while one is still waiting.
		/// </summary>
		private bool localCoroutineRunning;
		void OnTriggerEnter(Collider other)
		{
			if(other.gameObject.transform.root.gameObject.CompareTag("Terrain"))
			{
				if(!localCoroutineRunning)
				{
					StartCoroutine(RotatingStraight(transform.root));
				}
			}
		}
		
		IEnumerator RotatingStraight(Transform objectToRotate)
		{
			localCoroutineRunning = true;
			Vector3 oldLocalEulerAngles = objectToRotate.transform.localEulerAngles;
			yield return null;
			if((oldLocalEulerAngles.x > 20 && oldLocalEulerAngles.x < 340) || (oldLocalEulerAngles.z > 20 && oldLocalEulerAngles.z < 340))
			{
				Vector3 newLocalEulerAngles = new Vector3(0, oldLocalEulerAngles.y, 0);
				objectToRotate.transform.localEulerAngles = newLocalEulerAngles;
			}
			localCoroutineRunning = false;
		}
	}
}
