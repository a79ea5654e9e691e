/*
 * Main menu that shows the coin total and handles play, settings, shop, external links and
 * game-mode picks. Once everything is unlocked, it hides the unlock-all and restore buttons. Each
 * mode button checks a slot in UserPrefs.modesUnlockArray. If the slot is set, it stores the mode
 * and moves to the next menu. Otherwise it opens the unlock popup and records which mode was asked
 * for.
 */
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
        // RefreshStatus runs in Awake, before Start fills the coin label, so the unlock state is
        // shown before the first frame.
        this.RefreshStatus();

    }
    public void RefreshStatus()
    {
        if (UserPrefs.isAllUnlocked)
        {
            unlockAllBtn.SetActive(false);
            restoreBtn.SetActive(false);
         
        }
    
        // Only slot 1 changes sprites here: it hides the free-mode lock and shows the free badge.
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
        GAManager.Instance.LogDesignEvent("MainMenu:Play");
        MenuManager.Instance.SwitchNextMenu();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        // The shared audio listener is turned off as play moves on to the next menu.
        SoundManager.Instance.listener.enabled = false;
    }

    public void ShowSettings()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:Settings");
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }

    public void ShowSharePanel()
    {
        // The panel opens only once. The flag stays true and the button's collider stays off, so
        // further presses do nothing.
        if (!isSharePanelShown)
        {
            SocialBtn.GetComponent<BoxCollider>().enabled = false;
            this.socialBtnAction(true);
            isSharePanelShown = true;
        }

    }

    public void ShowShopMenu()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:Shop");
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
    }

    public void MoreGames()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:MoreGames");
        // UserPrefs.isAmazonBuild chooses between two store link schemes.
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
        GAManager.Instance.LogDesignEvent("MainMenu:Facebook");
        Application.OpenURL("https://www.facebook.com/GameStudioPage/");

    }

    public void Tweet()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:Twitter");
        Application.OpenURL("https://twitter.com/GameStudioPage");
    }

    /// <summary>
    /// Normal mode needs no unlock check. Its click sound plays straight from the effects source,
    /// not through ChangeState.
    /// </summary>
    public void NormalModeClicked()
    {

        UserPrefs.GameMode = UserPrefs.GAME_MODE.NORMAL;
        GAManager.Instance.LogDesignEvent("MainMenu:NormalMode");
        MenuManager.Instance.SwitchNextMenu();
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
        }
    }

    public void FunModeClicked()
    {
        // Fun mode checks slot 2, free and kids both check slot 1, and invincible checks slot 3.
        if (UserPrefs.modesUnlockArray[2])
        {
            UserPrefs.GameMode = UserPrefs.GAME_MODE.FUN;
            GAManager.Instance.LogDesignEvent("MainMenu:FunMode");
            MenuManager.Instance.SwitchNextMenu();
            if (UserPrefs.isSound)
            {
                SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
            }
        }
        else
        {
            // The requested mode is assigned after ChangeState returns, so anything that reads it
            // during that call still sees the earlier value.
            GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
            UnlockModesEventListner.mode = UserPrefs.GAME_MODE.FUN;

        }
    }
    public void FreeModeClicked()
    {
        if (UserPrefs.modesUnlockArray[1])
        {
            UserPrefs.GameMode = UserPrefs.GAME_MODE.FREE;
            GAManager.Instance.LogDesignEvent("MainMenu:FreeMode");
            MenuManager.Instance.SwitchNextMenu();
            if (UserPrefs.isSound)
            {
                SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
            }
        }
        else
        {
            GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
            UnlockModesEventListner.mode = UserPrefs.GAME_MODE.FREE;

        }
    }
    public void KidsModeClicked()
    {
        if (UserPrefs.modesUnlockArray[1])
        {
            UserPrefs.GameMode = UserPrefs.GAME_MODE.KIDS;
            GAManager.Instance.LogDesignEvent("MainMenu:KidsMode");
            MenuManager.Instance.SwitchNextMenu();
            if (UserPrefs.isSound)
            {
                SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
            }
        }
        else
        {
            GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
            UnlockModesEventListner.mode = UserPrefs.GAME_MODE.KIDS;

        }
    }

    public void InvincibleModeClicked()
    {
        if (UserPrefs.modesUnlockArray[3])
        {
            UserPrefs.GameMode = UserPrefs.GAME_MODE.INVINCIBLE;
            GAManager.Instance.LogDesignEvent("MainMenu:InvincibleMode");
            MenuManager.Instance.SwitchNextMenu();

            if (UserPrefs.isSound)
            {
                SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
            }
        }
        else
        {
            GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
            UnlockModesEventListner.mode = UserPrefs.GAME_MODE.INVINCIBLE;

        }
    }

    /// <summary>
    /// UNLOCKALL is only requested while not everything is unlocked. RefreshStatus does not run
    /// again here, so the buttons stay visible until it is called.
    /// </summary>
    public void onClickUnlockAll()
    {
        if (!UserPrefs.isAllUnlocked)
        {
            GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKALL);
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
            // When pressed, the panel slides 0.8 world units down over 0.4 seconds with cubic
            // easing and shows the pressed share sprite. When released, it slides back up by the
            // same amount.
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
