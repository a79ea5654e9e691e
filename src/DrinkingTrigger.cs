using UnityEngine;

public class DrinkingTrigger : MonoBehaviour {

	public PlayerController pc;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only colliders tagged Player start the drinking scene.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("Player"))
		{
			pc.StartDrinking();
		}
	}
}
