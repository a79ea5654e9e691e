/*
 * Steps through a mission's target objects by index, wrapping around after the last.
 */
using UnityEngine;

public class TargetsQueue : MonoBehaviour {

	public GameObject[] MissionTargets;
	int Index;
	public GameObject GetTarget()
	{
		return MissionTargets[Index];
	}
	public GameObject GetNextTarget()
	{
		Index++;
		// With three targets, the index goes 0, 1, 2, 0.
		Index %= MissionTargets.Length;
		return MissionTargets[Index];
	}
	public bool HasTarget()
	{
		if (!HasTargets())		
		{
				return false;
		}
		// Converts the current entry to bool, true when it is assigned and not destroyed.
		return MissionTargets[Index];
	}
	public bool HasTargets()
	{
		return MissionTargets.Length > 0;
	}
	public bool HasNextTarget()
	{
		return Index < MissionTargets.Length - 1;
	}
}
