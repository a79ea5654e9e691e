using UnityEngine;
using WelviRa;

public class LevelEnjoyMenuEventListner : MonoBehaviour {

	private UIPanel hudPanel;
	// Use this for initialization
	void Start () {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelEnjoy:Start");
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable() {

	}
		
	public void onClickYes() 
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelEnjoy:YesClicked");
	}

	public void onClickNo() 
	{
		UserPrefs.RateUsNeverClicked = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelEnjoy:NoClicked");

	}

}
