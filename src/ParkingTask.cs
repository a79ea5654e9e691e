/*
 * Holds the vehicle object name that MissionPoint compares against to complete stealing tasks.
 */
using UnityEngine;

public class ParkingTask : MonoBehaviour {

	public string TargetVanName;

}
