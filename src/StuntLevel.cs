/*
 * Holds one stunt course of ring triggers. In a normal level the rings are hit in order, and the
 * last one asks the manager to finish. In a timed level a random set of noOfRings rings is
 * switched on at once.
 */
using UnityEngine;

public class StuntLevel : MonoBehaviour
{
	public Transform carSpawnPos;
	public Transform charSpawnPos;

	[HideInInspector]
	public StuntsManager stuntsManager;

	public StuntTrigger[] allTriggers;
	private int currentActiveTriggerIndex;

	public bool istimeBasedLevel = false;
	public int noOfRings;
	public float timeGiven;

	void Start ()
	{
		AssignIndex();
		currentActiveTriggerIndex = 0;
		allTriggers[currentActiveTriggerIndex].SetTriggerActiveStatus(true);
		if(istimeBasedLevel)
		{
			Constants.endTimeForActiveTask = Time.time + timeGiven;
			timeBasedLevel();
		}
	}

	void timeBasedLevel()
	{
		StuntTrigger[] shuffledArray = new StuntTrigger[noOfRings];
		// arrayToShuffle refers to allTriggers itself, so this partial Fisher–Yates shuffle
		// reorders allTriggers in place. noOfRings must not exceed its length.
		StuntTrigger[] arrayToShuffle = allTriggers;
		for (int i = 0; i < noOfRings; i++) {
			// Get a random element from the remainder of the array 
			// (including the current element)
			int k = Random.Range(i, arrayToShuffle.Length);

			// Store it in our shuffled array.
			shuffledArray[i] = arrayToShuffle[k];
			
			// This just removes the requirement 
			// to create a temporary array.
			arrayToShuffle[k] = arrayToShuffle[i];
			arrayToShuffle[i] = shuffledArray[i];
		}
		
		for(int i = 0 ; i< noOfRings; i++)
		{
			shuffledArray[i].gameObject.SetActive(true);
		}
	}

	void AssignIndex()
	{
		for(int i = 0 ; i < allTriggers.Length; i++)
		{
			allTriggers[i].index = i;
			allTriggers[i].forLevel = this;
		}
	}

	public void SwitchToNextTrigger(int currInd)
	{
		// Only a hit on the current ring advances, so a stale index is ignored. With three rings,
		// the third hit raises the index to 3 and completes the level.
		if(currentActiveTriggerIndex == currInd)
		{
			allTriggers[currentActiveTriggerIndex].SetTriggerActiveStatus(false);
			currentActiveTriggerIndex++;
			if(currentActiveTriggerIndex == allTriggers.Length)
				stuntsManager.Invoke("ActivityComplete", 2f);
			else
				allTriggers[currentActiveTriggerIndex].SetTriggerActiveStatus(true);
		}
	}
}
