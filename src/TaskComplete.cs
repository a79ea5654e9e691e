/*
 * Finishes a task when the player enters this trigger. If the assigned task matches
 * taskToAccomplish, the completion message and reward are stored, either at once or after a faded
 * cutscene. A player who arrives with no task, or with a different one, just destroys the trigger.
 */
using WelviRa;
using UnityEngine;
using System.Collections;

public class TaskComplete : MonoBehaviour {

	public TaskName taskToAccomplish;
	public string accomplishText;
	public int accomplishPoints;
	public GameObject activityCompleteCutScene;

	// Use this for initialization
	void Start () {

	}
	
	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("Player")) {
			if(Constants.isTaskAssigned){
				if(Constants.currentTask == taskToAccomplish){
					// The first child, if there is one, is hidden as soon as the matching task is
					// reached.
					if(transform.childCount > 0) {
						transform.GetChild(0).gameObject.SetActive(false);
					}
					if(activityCompleteCutScene){
						StartCoroutine(RoutinePlayCutscene());
						// The collider is turned off so the trigger cannot fire again while the
						// cutscene coroutine runs. The object is destroyed when the coroutine
						// ends.
						GetComponent<Collider>().enabled = false;
					}else{
						Constants.showLevelCompleteOnSceneChange = false;
						Constants.msgLevelComplete = accomplishText;
						Constants.rewardLevelComplete = accomplishPoints;
						Destroy (gameObject);
					}
				}else{
					Destroy(gameObject);
				}
			}else{
				Destroy(gameObject);
			}
		}
	}

	private IEnumerator RoutinePlayCutscene() {
		
		Camera mainCamera = Camera.main;
		
		// The player may have no parent, so the Rigidbody is frozen only when one exists.
		if (ManagerOperations.instance.player.transform.parent != null) {
			ManagerOperations.instance.player.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
		}

		FadeInFadeOut.instance.FadeOut();
		Constants.userCanControl = false;
		ManagerOperations.instance.HUD.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(1f);
		
		GTT_TriggerManager.instance.DisableAllCharacters();
		mainCamera.enabled = false;
		activityCompleteCutScene.SetActive(true);
		
		FadeInFadeOut.instance.FadeIn();
		
		// After a one second fade the cutscene shows for four seconds, then one more second covers
		// the fade back.
		yield return new WaitForSeconds(4f);
		
		FadeInFadeOut.instance.FadeOutFadeIn();
		yield return new WaitForSeconds(1f);
		activityCompleteCutScene.SetActive(false);
		mainCamera.enabled = true;
		ManagerOperations.instance.HUD.gameObject.SetActive(true);

		Constants.userCanControl = true;
		if (ManagerOperations.instance.player.transform.parent != null) {
			ManagerOperations.instance.player.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
		}

		Constants.showLevelCompleteOnSceneChange = false;
		Constants.msgLevelComplete = accomplishText;
		Constants.rewardLevelComplete = accomplishPoints;
		Destroy (gameObject);
	}

}
