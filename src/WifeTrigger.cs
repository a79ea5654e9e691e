/*
 * On the player's first entry with no task assigned, marks the HUD as triggered and hides the
 * first child. It then fades out and starts the wife conversation two seconds later.
 */
using UnityEngine;
using System.Collections;

public class WifeTrigger : MonoBehaviour {

	public HouseHudScript HUD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag ("Player") && !HUD.IsTriggered && !Constants.isTaskAssigned) {
			HUD.IsTriggered = true;
			if(transform.childCount > 0) {
				transform.GetChild(0).gameObject.SetActive(false);
			}
			StartCoroutine(LoadPlayerOnJob());
		}
	}

	IEnumerator LoadPlayerOnJob(){
		FadeInFadeOut.instance.FadeOut ();
		yield return new WaitForSeconds(2f);
		HUD.StartWifeConversation ();
	}
}
