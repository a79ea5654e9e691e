/*
 * When the player enters, it sets the HUD's IsTriggered flag so repeat entries are ignored, fades
 * the screen out and, two seconds later, starts the bank job on the HUD.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JobTriggerScript : MonoBehaviour {

	public HudScript HUD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player") && !HUD.IsTriggered)
		{
			HUD.IsTriggered = true;
			StartCoroutine(LoadPlayerOnJob());
		}
	}

	IEnumerator LoadPlayerOnJob()
	{
		FadeInFadeOut.instance.FadeOut();
		

		yield return new WaitForSeconds(2f);

		HUD.StartBankJob();
	}

}
