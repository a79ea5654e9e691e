/*
 * Attaches no data or behaviour; Start and Update are empty.
 */
using UnityEngine;

public class ParkPoint : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
