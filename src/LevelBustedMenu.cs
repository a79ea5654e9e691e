using UnityEngine;

public class LevelBustedMenu : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
        if (WelviRa.ManagerOperations.instance)
        {
            WelviRa.ManagerOperations.instance.HUD.gameObject.SetActive(false);
        }
        UserPrefs.isRun = true;
         UserPrefs.Save();
    }


    public void bttnHome()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.adCounter++;
        Resources.UnloadUnusedAssets();
        if (UserPrefs.isSound)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);

        }
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);

    }

    public void bttnRetry()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
        Time.timeScale = 1;
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1));
    }

    public void btnRevive()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.REVIVE);
        GameManager.isRewardedAd = true;
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
        Destroy(this.gameObject);
    }

    public void CashToRevive()
    {
        long temp = SingeltonBase<PlayerDataController>.Instance.playerData.GetPlayerCash();

        temp = temp - temp * 0;
        WelviRa.ManagerOperations.instance.HUD.isCoinAnim = false;
        SingeltonBase<PlayerDataController>.Instance.playerData.SetPlayerCash(-temp);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        UserPrefs.Save();
        Time.timeScale = 1;
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
        StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1));

    }
}
