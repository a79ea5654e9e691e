/*
 * Walks a third-person character through its checkpoints in order, noOfLoops times, then holds it
 * still. Each leg ends within 0.5 units or 10 seconds after startTime, which other scripts can
 * push back.
 */
using UnityEngine;
using System.Collections;

using UnityStandardAssets.Characters.ThirdPerson;

[RequireComponent(typeof(ThirdPersonCharacter))]
public class PersonCheckpointHandler : MonoBehaviour 
{
	ThirdPersonCharacter m_Character;
	public Transform[] checkpoints;
	public int noOfLoops = 1;
    [HideInInspector]
    public float startTime;
	
	void OnEnable ()
	{
		// get the third person character ( this should never be null due to require component )
		m_Character = GetComponent<ThirdPersonCharacter>();

        StartCoroutine(PersonWalk());
    }

	IEnumerator PersonWalk()
	{
        // Waits one frame before moving.
        yield return null;
		for(int k = 0; k < noOfLoops; k++)
		{
			for(int i = 0; i < checkpoints.Length; i++)
			{
				Vector3 currentCheckpoint = checkpoints[i].position;
                startTime = Time.time;
				// 0.25 is the squared distance, i.e. 0.5 units. startTime resets at each
				// checkpoint, so ChildBehaviour setting it to now plus 5 gives the current leg up
				// to 15 more seconds.
				while(Vector3.SqrMagnitude(currentCheckpoint - transform.position) > 0.25f && Time.time < startTime + 10)
				{
					m_Character.Move (0.5f * Vector3.Normalize(currentCheckpoint - transform.position), false, false);
					yield return null;
				}
				m_Character.Move (Vector3.zero, false, false);
			}
		}

		// Keeps sending zero movement every frame after the route ends.
		while(true)
		{
			yield return null;
			m_Character.Move (Vector3.zero, false, false);
		}
	}
}
