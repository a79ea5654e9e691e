using UnityEngine;
using UnityEngine.UI;
using WelviRa;

public class LevelOutOfCoins : MonoBehaviour {

    public Button watchVideoToReviveBtn;
	// Use this for initialization
	void Start () {
	}

	public void HomeButton() {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		Application.LoadLevel ("MenusScene");
	}

	public void Okay() {
		Destroy (gameObject);
		Resources.UnloadUnusedAssets ();
        Debug.Log("GS: " + SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
	}

    public void ShowRewardedVideo()
    {
        Destroy(gameObject);

        SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.FREECOINS);
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
    }

    public void OpenStoreMenu() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:CashShop");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}

}
