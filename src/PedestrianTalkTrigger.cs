/*
 * Lets the player talk with a walking female pedestrian. Entering the trigger under the right
 * conditions stores the player and shows a talk button on the HUD. StopPedestrian then halts the
 * pedestrian, turns both characters to face each other and hands them to the HUD conversation.
 * Leaving the trigger, or DisableTalkForAWhile, makes the pedestrian walk again.
 */
using UnityEngine;
using WelviRa;

public class PedestrianTalkTrigger : MonoBehaviour
{
	public bool isPlayerInTrigger;
	public bool canTalk = true;
	private GameObject _player;
	public bool isFemale1;

	// Use this for initialization
	void Start() {
	}
	
	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("Player")) {
			// The player must be in free-walk mode with no task assigned, and talking must not be
			// on its cooldown.
			if(other.gameObject.GetComponent<PersonController>() && !Constants.isTaskAssigned && canTalk && other.gameObject.GetComponent<PersonController>().personMode == PersonMode.FreeWalk){
				if(!isPlayerInTrigger){
					if(GetComponent<PedistrianScript>().isLady){
						isPlayerInTrigger = true;
						_player = other.gameObject;
						// The button is offered only when the player is not already with a
						// pedestrian.
						if(!UserPrefs.isWithPedistrian){
							ManagerOperations.instance.HUD.EnableStartTalkBtn(true, gameObject);
						}
					}
				}
			}
		}
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject.CompareTag ("Player")) {
			ManagerOperations.instance.HUD.EnableStartTalkBtn(false, null);
			isPlayerInTrigger = false;
			_player = null;
			// fall back to normal walk
			GetComponent<Animator> ().SetFloat ("Forward",.5f);
			// while following player
			GetComponent<NavMeshAgent>().enabled = true;
		}
	}

	public void StopPedestrian(){
		// Nothing happens unless the player is still inside the trigger.
		if(isPlayerInTrigger && _player != null){
			// stop walking and face player
			GetComponent<Animator> ().SetFloat ("Forward",0);
			gameObject.transform.LookAt(_player.transform);
			_player.transform.LookAt(gameObject.transform);
			//disable NavMeshAgent
			GetComponent<NavMeshAgent>().enabled = false;
			ManagerOperations.instance.HUD.StartConversationWithPedestarian(gameObject, _player);
		}
	}

	void ReleasePedestrian () {
		// fall back to normal walk
		GetComponent<Animator> ().SetFloat ("Forward",.5f);
		// while following player
		GetComponent<NavMeshAgent>().enabled = true;
	}

	public void DisableTalkForAWhile(){
		canTalk = false;
		ReleasePedestrian();
		// canTalk stays false for five seconds, so OnTriggerEnter ignores the player until
		// EnableTalk runs.
		Invoke("EnableTalk",5f);
	}
	
	void EnableTalk(){
		canTalk = true;
	}

}
