// The popup that opens a locked mode (or level) for a watched rewarded video; GameManager gives the reward by state.
using UnityEngine;

public class UnlockModesEventListner : MonoBehaviour {

	public static UserPrefs.GAME_MODE mode;

	public void OnClickWatchVideo () {
		AdsManager.Instance.ShowRewardedVideo ();
	}

	public void OnClickCross () {
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
	}
}
