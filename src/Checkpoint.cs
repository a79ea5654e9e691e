using UnityEngine;
using System;

public class Checkpoint : MonoBehaviour {

    public Action CheckpointActivated;

	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

    /// <summary>
    /// Fires for any collider that enters, without knowing which one it was.
    /// </summary>
    private void OnTriggerEnter()
    {
        Debug.Log("Activate");
        CheckpointActivated?.Invoke();
    }
}
