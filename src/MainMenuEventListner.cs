using UnityEngine;

public class MainMenuEventListner : MonoBehaviour
{

    public GameObject socialPanel;
    public GameObject SocialBtn;
    bool isSharePanelShown = false;
    public UILabel coinsLabel;
    public GameObject modeunlockPopup;
    public GameObject unlockAllBtn, restoreBtn, FunlockSprite, KidslockSprite, InvinciblelockSprite, FreelockSprite, FreeSprite;
   
    // Use this for initialization
    void Start()
    {
        coinsLabel.text = UserPrefs.totalCoins.ToString();
     

    }

    void Awake()
    {
        this.RefreshStatus();

    }
    public void RefreshStatus()
    {
        if (UserPrefs.isAllUnlocked)
        {
            unlockAllBtn.SetActive(false);
            restoreBtn.SetActive(false);
         
        }
    
        if (UserPrefs.modesUnlockArray[1])
        {
            
            FreelockSprite.SetActive(false);
            FreeSprite.SetActive(true);
           
        }
        
        

    }
    // Update is called once per frame
    void Update()
    {
    }



    public void Play()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Play");
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<SoundManager>.Instance.listener.enabled = false;
    }

    public void ShowSettings()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Settings");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }

    public void ShowSharePanel()
    {
        if (!isSharePanelShown)
        {
            SocialBtn.GetComponent<BoxCollider>().enabled = false;
            this.socialBtnAction(true);
            isSharePanelShown = true;
        }

    }

    public void ShowShopMenu()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Shop");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
    }

    public void MoreGames()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:MoreGames");
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?s=com.gamestudio");
        }
        else
        {
            Application.OpenURL("market://search?q=gamestudio");
        }
    }
    public void Fb()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Facebook");
        Application.OpenURL("https://www.facebook.com/GameStudioPage/");

    }

    public void Tweet()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Twitter");
        Application.OpenURL("https://twitter.com/GameStudioPage");
    }

    public void NormalModeClicked()
    {

        UserPrefs.GameMode = UserPrefs.GAME_MODE.NORMAL;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:NormalMode");
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
        }
    }

    public void FunModeClicked()
    {
        if (UserPrefs.modesUnlockArray[2])
        {
            UserPrefs.GameMode = UserPrefs.GAME_MODE.FUN;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:FunMode");
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            if (UserPrefs.isSound)
            {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
            }
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
            UnlockModesEventListner.mode = UserPrefs.GAME_MODE.FUN;

        }
    }
    public void FreeModeClicked()
    {
        if (UserPrefs.modesUnlockArray[1])
        {
            UserPrefs.GameMode = UserPrefs.GAME_MODE.FREE;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:FreeMode");
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            if (UserPrefs.isSound)
            {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
            }
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
            UnlockModesEventListner.mode = UserPrefs.GAME_MODE.FREE;

        }
    }
    public void KidsModeClicked()
    {
        if (UserPrefs.modesUnlockArray[1])
        {
            UserPrefs.GameMode = UserPrefs.GAME_MODE.KIDS;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:KidsMode");
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            if (UserPrefs.isSound)
            {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
            }
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
            UnlockModesEventListner.mode = UserPrefs.GAME_MODE.KIDS;

        }
    }

    public void InvincibleModeClicked()
    {
        if (UserPrefs.modesUnlockArray[3])
        {
            UserPrefs.GameMode = UserPrefs.GAME_MODE.INVINCIBLE;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:InvincibleMode");
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();

            if (UserPrefs.isSound)
            {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance.buttonClickSound);
            }
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
            UnlockModesEventListner.mode = UserPrefs.GAME_MODE.INVINCIBLE;

        }
    }

    public void onClickUnlockAll()
    {
        if (!UserPrefs.isAllUnlocked)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKALL);
        }
    }


    public void onClickQueryInventory()
    {
    }

    void socialBtnAction(bool isPressed)
    {
        if (isPressed)
        {
           
            this.SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-p";
            iTween.MoveTo(socialPanel, iTween.Hash("y", socialPanel.transform.position.y - 0.8f, "time", 0.4, "easetype", iTween.EaseType.easeInOutCubic));
        }
        else
        {
            this.SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-up";
            iTween.MoveTo(socialPanel, iTween.Hash("y", socialPanel.transform.position.y + 0.8f, "time", 0.4, "easetype", iTween.EaseType.easeInOutCubic));
            
        }

    }


    public void onClickCross()
    {
        if (modeunlockPopup.activeSelf)
        {
            
            modeunlockPopup.SetActive(false);
        }
    }
}
