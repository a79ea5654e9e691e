/*
 * Asks whether the player enjoys the game: Yes opens the rate-us state, while No records
 * RateUsNeverClicked and returns to the earlier state. The start and each answer are logged as
 * analytics design events.
 */
using UnityEngine;
using WelviRa;

public class LevelEnjoyMenuEventListner : MonoBehaviour {

	private UIPanel hudPanel;
	// Use this for initialization
	void Start () {
        GAManager.Instance.LogDesignEvent("LevelEnjoy:Start");
        SubMenusManager.Instance.DisableHud();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable() {

	}
		
	public void onClickYes() 
	{
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
        GAManager.Instance.LogDesignEvent("LevelEnjoy:YesClicked");
	}

	public void onClickNo() 
	{
		UserPrefs.RateUsNeverClicked = true;
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
        GAManager.Instance.LogDesignEvent("LevelEnjoy:NoClicked");

	}

}
