/*
 * Hides the ad message object at start when UserPrefs.isIgnoreAds is set.
 */
using UnityEngine;

public class RemoveBanner : MonoBehaviour {
	
	public GameObject addMessage;

	void Start () {
		
		if(UserPrefs.isIgnoreAds)
		{
			addMessage.SetActive(false);
		}
		
	}
	
	void Update () {
	
	}

}
