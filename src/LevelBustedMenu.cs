/*
 * Level-failed menu that hides the in-game HUD on start, sets UserPrefs.isRun and saves, then
 * offers four choices: going home, retrying, reviving through a rewarded ad, or reviving with
 * cash. Retry and CashToRevive follow the same steps: they restore the time scale, destroy the HUD
 * and reload scene 1 through MenuManager's LoadScene coroutine.
 */
using UnityEngine;

public class LevelBustedMenu : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        SubMenusManager.Instance.DisableHud();
        // The HUD is only hidden when a ManagerOperations instance exists; Unity's object truth
        // test also treats a destroyed instance as missing.
        if (WelviRa.ManagerOperations.instance)
        {
            WelviRa.ManagerOperations.instance.HUD.gameObject.SetActive(false);
        }
        UserPrefs.isRun = true;
         UserPrefs.Save();
    }


    public void bttnHome()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.adCounter++;
        Resources.UnloadUnusedAssets();
        if (UserPrefs.isSound)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);

        }
        // The exit state is set before the final main-menu change, and that last call also plays
        // the click sound.
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);

    }

    public void bttnRetry()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
        // The time scale is set back to 1 before the reload starts, so scaled timers in the
        // loading coroutine and in the next scene run at normal speed.
        Time.timeScale = 1;
        SubMenusManager.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(MenuManager.Instance.LoadScene(1));
    }

    public void btnRevive()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.REVIVE);
        GameManager.isRewardedAd = true;
        AdsManager.Instance.ShowRewardedVideo();
        Destroy(this.gameObject);
    }

    public void CashToRevive()
    {
        long cash = PlayerDataController.Instance.playerData.GetPlayerCash();

        cash = cash - cash * 0;
        WelviRa.ManagerOperations.instance.HUD.isCoinAnim = false;
        PlayerDataController.Instance.playerData.SetPlayerCash(-cash);
        GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
        Time.timeScale = 1;
        SubMenusManager.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(MenuManager.Instance.LoadScene(1));

    }
}
