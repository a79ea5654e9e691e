/*
 * On entering a ChildConv trigger, starts the Talk animation and extends the current checkpoint's
 * walking timeout.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(PersonCheckpointHandler))]
public class ChildBehaviour : MonoBehaviour 
{
	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("ChildConv"))
		{
			(GetComponent<PersonCheckpointHandler>()).startTime = Time.time + 5;
			(GetComponent<Animator>()).SetTrigger("Talk");
		}
	}
}
