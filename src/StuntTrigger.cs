using UnityEngine;

/// <summary>
/// One ring. Its visual and its collider are on only while isActive is set.
/// </summary>
public class StuntTrigger : MonoBehaviour
{
	[HideInInspector]
	public int index;
	[HideInInspector]
	public StuntLevel forLevel;

	public AudioClip Sound;
	public GameObject triggerObj;
	public bool isActive;

	public int getCashAmount = 10;

	// Use this for initialization
	void Start () {
		// Applies the isActive value set in the inspector at startup.
		UpdateActiveStatus();
	}
	
	public void SetTriggerActiveStatus (bool newStatus) {
		isActive = newStatus;
		UpdateActiveStatus();
	}

	void UpdateActiveStatus()
	{
		triggerObj.SetActive(isActive);
		// A disabled collider means an inactive ring can never be collected.
		GetComponent<Collider>().enabled = isActive;
	}

	void OnTriggerEnter (Collider other) {

		Debug.Log(other.gameObject.tag);
		if (other.gameObject.CompareTag("Player")) {
			if(GetComponent<AudioSource>())
			GetComponent<AudioSource>().PlayOneShot(Sound);
			// In timed levels each ring is independent. Collecting it pays and switches the ring
			// off but does not advance any sequence.
			if(forLevel.istimeBasedLevel)
			{
				PlayerDataController.Instance.playerData.SetPlayerCash(getCashAmount);
				SetTriggerActiveStatus(false);
			}
			else
			{
				PlayerDataController.Instance.playerData.SetPlayerCash(getCashAmount);
				// The level ignores this index unless it is the current ring.
				forLevel.SwitchToNextTrigger(index);
			}
		}
	}	
}
