using UnityEngine;

public class CartridgeTriggerScript : MonoBehaviour {

	public OfficeHUDScript HUD;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider collider)
	{
		// Every entry by the Player-tagged collider calls PickUpCartridge at once, with no fade.
		if (collider.CompareTag("Player"))
		{
			HUD.PickUpCartridge();
		}
	}

}
