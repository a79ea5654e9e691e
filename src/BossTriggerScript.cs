/*
 * When the player enters this trigger while no task is assigned, it hides the first child object,
 * fades the screen out and, two seconds later, starts the boss conversation on the HUD.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossTriggerScript : MonoBehaviour {

	public OfficeHUDScript HUD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player") && !Constants.isTaskAssigned) {

			if(transform.childCount>0){
				transform.GetChild(0).gameObject.SetActive(false);
			}

			StartCoroutine (LoadPlayerOnJob ());
		}
	}

	IEnumerator LoadPlayerOnJob()
	{
		FadeInFadeOut.instance.FadeOut();
		

		yield return new WaitForSeconds(2f);

		HUD.StartBossConversation();
	}
}
