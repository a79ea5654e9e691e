using UnityEngine;

public class DancingTrigger : MonoBehaviour {

	public PlayerController pc;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only colliders tagged Player start the dance scene.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("Player"))
		{
			pc.StartDancing();
		}
	}
}
