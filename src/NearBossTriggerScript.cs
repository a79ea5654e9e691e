using UnityEngine;

public class NearBossTriggerScript : MonoBehaviour {

	public OfficeHUDScript HUD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player")) {
			// Only acts while the printer activity is at Step3; entry in any other state is
			// ignored.
			if (HUD.state == OfficeHUDScript.PrinterActivityState.Step3) {
				HUD.PrinterActivityStep3 ();
			}
		}
	}
}
