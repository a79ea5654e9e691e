/*
 * When the player reaches this point during the client pickup task, a short cutscene plays between
 * fades. The task trigger then points at the office and the drive-safely message is shown. The
 * client is placed beside the player before control is handed back.
 */
using UnityEngine;
using WelviRa;
using System.Collections;


public class RedirectToOffice : MonoBehaviour {

	public GameObject activityPickUpClient;
	
	private void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag("Player") && Constants.isTaskAssigned && Constants.currentTask == TaskName.Office_ClientPickUp) {
			// Turning off the collider and hiding the first child stop the sequence from starting
			// twice.
			GetComponent<Collider>().enabled = false;
			if(transform.childCount > 0) {
				transform.GetChild(0).gameObject.SetActive(false);
			}
			StartCoroutine(RoutineRedirectToOffice());
		}
	}

	private IEnumerator RoutineRedirectToOffice() {
		
		Camera mainCamera = Camera.main;
		
		// The player must have a parent with a Rigidbody. Making it kinematic holds it still while
		// control is off.
		ManagerOperations.instance.player.transform.parent.GetComponent<Rigidbody>().isKinematic = true;

		FadeInFadeOut.instance.FadeOut();
		Constants.userCanControl = false;
		ManagerOperations.instance.HUD.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(1f);
		
		mainCamera.enabled = false;
		activityPickUpClient.SetActive(true);
		
		FadeInFadeOut.instance.FadeIn();
		
		yield return new WaitForSeconds(4f);
		
		FadeInFadeOut.instance.FadeOutFadeIn();
		yield return new WaitForSeconds(1f);
		GTT_TriggerManager.instance.ChangeTriggerToOffice ();
		GTTInfoManager.instance.ActivateInfo (InfoState.Top, "Drive the Client safely back to Office and don't hit any civilians, otherwise he may cancel the deal.");
		Constants.isDriveSafe = true;
		activityPickUpClient.SetActive(false);
		mainCamera.enabled = true;
		ManagerOperations.instance.HUD.gameObject.SetActive(true);
		GTT_TriggerManager.instance.client.SetActive (true);
		// The offset is up to one unit each way on x and z, so the client appears right next to
		// the player.
		GTT_TriggerManager.instance.client.transform.position = ManagerOperations.instance.player.transform.position + new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
		Constants.userCanControl = true;
		ManagerOperations.instance.player.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
		gameObject.SetActive(false);
	}
}
