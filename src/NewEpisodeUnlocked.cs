/*
 * Shows a new-episode popup and, on OK, unlocks an episode on the carousel menu chosen by
 * currentFontEpisode before returning to the earlier state.
 */
using UnityEngine;

public class NewEpisodeUnlocked : MonoBehaviour {
	
	public UILabel lblEpisodeName;

	void Start () {
		// Only unlocked episodes 2 and 3 touch the label, both setting it empty; other values
		// leave it as is.
		if (UserPrefs.unlockedEpisodeNumber == 2){
			lblEpisodeName.text = string.Empty;
		}else if (UserPrefs.unlockedEpisodeNumber == 3){
			lblEpisodeName.text = string.Empty;
		}
	}

	void Update () {
	
	}

	public void LevelUnlockedOk(){
        // A value of 0 unlocks nothing; 1 unlocks episode 3 and 2 unlocks episode 2, each followed
        // by an overlay refresh.
        if (UserPrefs.currentFontEpisode == 0) {
        }
        else if (UserPrefs.currentFontEpisode == 1)
        {
            GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(3);
            GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
        }
        else if (UserPrefs.currentFontEpisode == 2)
        {
            GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(2);
            GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
        } 
        GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
        Destroy(gameObject);
	}
	
}
