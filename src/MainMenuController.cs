/*
 * Runs an endless menu-scene sequence in which the player walks to a partner, both walk to a dance
 * or drink spot, perform, and then return. GetNextTask picks the next partner and starts
 * ManageAPersonRoutine. That routine waits on the hasPlayerArrived and hasPartnerArrived flags set
 * by the two character scripts, then schedules GetNextTask again when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuController : MonoBehaviour {



	public MMPlayerController player;
	public MMFollowPlayer dancingChars;
	public MMFollowPlayer[] allChars;
	public Transform playerDancePos,partnerDancePos,playerDrinkPos,partnerDrinkPos;
	public bool hasPlayerArrived;
	public bool hasPartnerArrived;
	public static MainMenuController instance;

	/// <summary>
	/// Starts at -2 so the first increment gives -1, the value that selects dancingChars; after
	/// that it counts 0 to allChars.Length - 1 and wraps back to -1.
	/// </summary>
	int currentTask = -2;

	void Start () {
		GetNextTask ();

	}
	IEnumerator ManageAPersonRoutine(MMFollowPlayer partnerScript,bool isDance){
		yield return null;
		// An arrival distance of 1 lets the player stop short of the partner.
		player.AssignTarget (partnerScript.transform, 1);
		while (!hasPlayerArrived) {
			yield return new WaitForSeconds (0.5f);	
		}
		hasPlayerArrived = false;
		if(isDance){
			partnerScript.AssignTarget(DanceBarGirlStates.walkingTowardsDance, partnerDancePos,0.25f);
			player.AssignTarget(playerDancePos,0.25f);
		}else{
			partnerScript.AssignTarget(DanceBarGirlStates.walkingTowardsDance, partnerDrinkPos,0.25f);
			player.AssignTarget(playerDrinkPos,0.25f);
		}
		yield return new WaitForSeconds (4);
		while (!hasPlayerArrived || !hasPartnerArrived) {
			yield return new WaitForSeconds (0.5f);	
		}
		hasPlayerArrived = false;
		hasPartnerArrived = false;
		if (isDance) {
			partnerScript.AssignJob(DanceBarGirlStates.dance,partnerDancePos,isDance);
			player.AssignJob(playerDancePos,isDance);
			// Dance jobs last 15 + 5 seconds, and drink jobs only 5.
			yield return new WaitForSeconds (15);
		} else {
			partnerScript.AssignJob(DanceBarGirlStates.dance,partnerDrinkPos,isDance);
			player.AssignJob(playerDrinkPos,isDance);
		}
		yield return new WaitForSeconds (5);
		player.AssignTarget (null, 0.5f);
		partnerScript.GetBack();
		yield return null;
		Invoke ("GetNextTask", 2);
	}

	void GetNextTask(){
		currentTask++;
		if (currentTask >= allChars.Length) {
			currentTask = -1;
		}
		if (currentTask == -1) {
			StartCoroutine (ManageAPersonRoutine (dancingChars,true));
		} else {
			if (Random.Range (0, 2) == 0) {
				StartCoroutine (ManageAPersonRoutine (allChars [currentTask], true));

			} else {
				StartCoroutine (ManageAPersonRoutine (allChars [currentTask], false));
			}	
		}

	}
	void OnEnable(){
		instance=this;
	}
	
	void OnDisable(){
		instance=null;
	}
}
