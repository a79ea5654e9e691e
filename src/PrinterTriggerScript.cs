using UnityEngine;

/// <summary>
/// Starts the printer activity when the player reaches the printer during that task.
/// </summary>
public class PrinterTriggerScript : MonoBehaviour {

	public OfficeHUDScript HUD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider collider)
	{
		// Both checks are needed; any other task passes through this trigger without effect.
		if (collider.CompareTag ("Player") && Constants.currentTask == TaskName.Office_Printer) {
			HUD.PrinterActivityStep1 ();
		}
	}

}
