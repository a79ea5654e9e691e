using UnityEngine;

public class ClientBossTalk : MonoBehaviour {

	Animator animator;
	// Use this for initialization
	void Start () {

		animator = gameObject.GetComponent<Animator> ();
		animator.SetBool("StartTalking", true);
		animator.SetBool("Loop", true);
	}
	
	// Update is called once per frame
	void Update () {
		// Set again every frame, so talking resumes if anything else clears these parameters.
		animator.SetBool("StartTalking", true);
		animator.SetBool("Loop", true);
	}
}
