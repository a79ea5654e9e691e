/*
 * Handles the yes and no buttons of the buy-coins prompt. Yes reads the state that was active
 * before the prompt. For the crash, time-over and three menu states, it destroys the object with
 * the matching tag, frees assets, re-requests that earlier state and then moves to the store. Any
 * other earlier state just removes the prompt and opens the store. No returns to the earlier state
 * unchanged.
 */
using UnityEngine;

public class LevelBuyCoinListener : MonoBehaviour {

	public UILabel msgLabel;
	
	int[] productIdentifiersAmount = new int[] {  150000, 60000, 20000, 7500, 2500 };
	string[] productIdentifiers = new string[] {  "roag.coins5", "roag.coins4", "roag.coins3", "roag.coins2", "roag.coins1"};
	
	void Start () {
	}

	void Update () {
	
	}

	public void YesBtnOnBuyCoinClicked(){
        // Each branch requests the earlier state just before STORE, so that state is the last one
        // requested before the store opens; in the three menu branches the menu itself is
        // destroyed, not the prompt.
        if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED) {
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            Resources.UnloadUnusedAssets();
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.CRASHED);
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        } else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.TIMEOVER) {
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            Resources.UnloadUnusedAssets();
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TIMEOVER);
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        } else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU) {
            Destroy(GameObject.FindGameObjectWithTag("VehicleSelectionMenu"));
            Resources.UnloadUnusedAssets();
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        } else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.EPISODEMENU) {
            Destroy(GameObject.FindGameObjectWithTag("EpisodeMenu"));
            Resources.UnloadUnusedAssets();
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        } else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.MODESELECTIONMENU) {
            Destroy(GameObject.FindGameObjectWithTag("ModeSelectionMenu"));
            Resources.UnloadUnusedAssets();
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MODESELECTIONMENU);
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        } else {
            // Fallback path: only the prompt is destroyed, and no asset unload runs before the
            // store opens.
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
		}
	}
	public void NoBtnOnBuyCoin(){
        // Uses the earlier state as the destination; this object is not destroyed here.
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
	}
}
