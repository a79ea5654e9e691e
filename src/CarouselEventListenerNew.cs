// The menu's episode carousel: opens episodes and keeps a lock overlay on those still closed.
using UnityEngine;

public class CarouselEventListenerNew : MonoBehaviour {

	public GameObject[] lockOverlays;

	public void UnlockEpisdoe (int episode) {
		UserPrefs.unlockedEpisodeNumber = Mathf.Max (UserPrefs.unlockedEpisodeNumber, episode);
		UserPrefs.Save ();
	}

	public void updateOverlay () {
		for (int i = 0; i < lockOverlays.Length; i++) {
			lockOverlays[i].SetActive (i >= UserPrefs.unlockedEpisodeNumber);
		}
	}
}
