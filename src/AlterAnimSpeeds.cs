/*
 * Gives each Animator a random playback speed between 0.9 and 1.1 at start.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AlterAnimSpeeds : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Animator anim = GetComponent<Animator>();
		anim.speed = Random.Range(0.9f,1.1f);

	}
	
}
