using UnityEngine;
using System.Collections;

public class SeatTriggerScript : MonoBehaviour {

	public OfficeHUDScript HUD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider collider)
	{
		// Only reacts while no task is assigned, so the seat does nothing during an active task.
		if (collider.CompareTag ("Player") && !Constants.isTaskAssigned) {
			StartCoroutine(LoadPlayerOnJob());
		}
	}

	/// <summary>
	/// Fades to black and waits 2 s; the coroutine ends there.
	/// </summary>
	IEnumerator LoadPlayerOnJob(){
		FadeInFadeOut.instance.FadeOut ();
		yield return new WaitForSeconds(2f);
	}
}
