using UnityEngine;

public class ClientPickupBossTriggerScript : MonoBehaviour {

	public OfficeHUDScript HUD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider collider)
	{
		// Ignored unless the current task is client pickup; the activity completes at once, with
		// no fade.
		if (collider.CompareTag("Player") && Constants.currentTask == TaskName.Office_ClientPickUp) {

			if(transform.childCount>0){
				transform.GetChild(0).gameObject.SetActive(false);
			}

			HUD.ActivityCompleted ();

		}
	}
}
