using UnityEngine;

public class BarDrWaitressTrigger : MonoBehaviour
{
	public BarDrHudScript HUD;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("Player") && HUD.IsTriggered==false)
		{
			HUD.IsTriggered=true;
			HUD.StartDialogue();
		}
	}

}
