using UnityEngine;

public class ATMTrigger : MonoBehaviour
{
    public HudScript HUD;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /* Start the ATM activities if the collider's tag is Player */

    public void OnTriggerEnter(Collider collider)
    {
        // IsTriggered stops a second Player-tagged collider from restarting the activities;
        // nothing in this script sets it back to false.
        if (collider.CompareTag("Player") && !HUD.IsTriggered)
        {
            HUD.IsTriggered = true;
            HUD.StartATMActivities();
        }
    }
}
