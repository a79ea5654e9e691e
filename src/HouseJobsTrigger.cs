using UnityEngine;
using System.Collections;

public class HouseJobsTrigger : MonoBehaviour {
	public HouseHudScript HUD;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag ("Player") && !Constants.isTaskAssigned) {
			StartCoroutine (LoadPlayerOnJob ());
		}
	}

	IEnumerator LoadPlayerOnJob()
	{
		FadeInFadeOut.instance.FadeOut ();
		yield return new WaitForSeconds (2);
	}
}
