/*
 * On the player's first entry, it marks the HUD triggered so later entries are ignored, fades the
 * screen out and, after two seconds, starts the loan activity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoanTrigger : MonoBehaviour {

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
			StartCoroutine(LoadPlayerForLoan());
		}
	}

	IEnumerator LoadPlayerForLoan()
	{
		FadeInFadeOut.instance.FadeOut();
		

		yield return new WaitForSeconds(2f);

		HUD.StartLoanActivity();
	}
}
