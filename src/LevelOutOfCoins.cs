/*
 * Out-of-coins popup offering home, dismiss, a rewarded video or the cash shop.
 */
using UnityEngine;
using UnityEngine.UI;
using WelviRa;

public class LevelOutOfCoins : MonoBehaviour {

    public Button watchVideoToReviveBtn;
	// Use this for initialization
	void Start () {
	}

	public void HomeButton() {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		Application.LoadLevel ("MenusScene");
	}

	public void Okay() {
		Destroy (gameObject);
		Resources.UnloadUnusedAssets ();
        Debug.Log("GS: " + GameManager.Instance.GetPreviousGameState());
        // The earlier state is set directly, then ChangeState is called with only the click sound.
        GameManager.Instance.SetCurrentGameState(GameManager.Instance.GetPreviousGameState());
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
	}

    public void ShowRewardedVideo()
    {
        Destroy(gameObject);

        // Same restore as Okay, then FREECOINS is requested before the rewarded video is shown.
        GameManager.Instance.SetCurrentGameState(GameManager.Instance.GetPreviousGameState());
        GameManager.Instance.ChangeState(GameManager.GameState.FREECOINS);
        AdsManager.Instance.ShowRewardedVideo();
    }

    public void OpenStoreMenu() {
        GAManager.Instance.LogDesignEvent("GamePlay:CashShop");
        // The popup is not destroyed when the store opens.
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}

}
