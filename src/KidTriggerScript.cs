/*
 * When the player enters while the HUD is not yet triggered and no task is assigned, it marks the
 * HUD triggered and fades the screen out; the coroutine then only waits two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KidTriggerScript : MonoBehaviour {

	public HouseHudScript HUD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player") && !HUD.IsTriggered && !Constants.isTaskAssigned)
		{
			HUD.IsTriggered = true;
			StartCoroutine(LoadPlayerOnJob());

		}
	}

	IEnumerator LoadPlayerOnJob()
	{
		FadeInFadeOut.instance.FadeOut();
		

		yield return new WaitForSeconds(2f);
	}

}
