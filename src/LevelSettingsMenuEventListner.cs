/*
 * Settings menu for sound and music, the control scheme and the graphics quality, all kept in
 * UserPrefs; the buttons swap sprites to show the active choice. Each control change writes
 * accelerometerFactor, logs an analytics event, redraws the three control buttons and plays a
 * click. The quality buttons store a resolution index and apply it through ChangeRes.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSettingsMenuEventListner : MonoBehaviour
{

    public Text coinsLabel;
    public Image SoundBtn;
    public Image MusicBtn;
    public Image touchControl,steerControl,tiltControl;
    public Sprite sprtTouchCntrlOn,sprtTouchCntrlOff,sprtSteerCntrlOn,sprtSteerCntrlOff,sprtTiltCntrlOn,sprtTiltCntrlOff;
    public Sprite sprtSoundOn, sprtSoundOff, sprtMusicOn, sprtMusicOff;
    public GameObject primaryControls, secondaryControls;
    void Start()
    {
        // Start only matches the sprites to the stored settings. The primary and secondary control
        // panels are only switched by the SwitchTo methods.
        SetSoundButtonState();
        SetMusicButtonState();

        this.InitializeControls();
    }


    //Shop Menu

    public void ShowShopMenu()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:Shop");
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);

    }
	// Intro Menu
    public void HideMenu()
    {
        if (UserPrefs.isSound)
        {
            // This object's UIPlaySound plays only when sound is on and the component is present.
            // The click itself is handled by the ChangeState call below.
            if (this.GetComponent<UIPlaySound>())
            {
                this.GetComponent<UIPlaySound>().Play();
            }
        }
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
       
    }



    
    public void ChangeControlToSteer()
    {
        UserPrefs.accelerometerFactor = 0;
        GAManager.Instance.LogDesignEvent("SettingsMenu:Controls:Steer");
        this.InitializeControls();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    public void ChangeControlToTilt()
    {
        UserPrefs.accelerometerFactor = 1;
        GAManager.Instance.LogDesignEvent("SettingsMenu:Controls:Tilt");
        this.InitializeControls();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }


    public void ChangeControlToTouch()
    {
        UserPrefs.accelerometerFactor = 2;
        GAManager.Instance.LogDesignEvent("SettingsMenu:Controls:Touch");
        this.InitializeControls();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    void OnEnable()
    {

    }


    public void ToggleSound()
    {
        // The mute or unmute request goes to GameManager, the flag flips, and UserPrefs.Save runs
        // after either branch.
        if (UserPrefs.isSound)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
            UserPrefs.isSound = false;
            SoundBtn.sprite = sprtSoundOff;
        }
        else
        {

            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
            UserPrefs.isSound = true;
            SoundBtn.sprite = sprtSoundOn;

        }
        UserPrefs.Save();
    }

    public void SetSoundButtonState()
    {

        if (UserPrefs.isSound)
        {

            SoundBtn.sprite = sprtSoundOn;

        }
        else
        {

            SoundBtn.sprite = sprtSoundOff;

        }
        UserPrefs.Save();
    }

     public void SetMusicButtonState()
    {

        if (UserPrefs.isMusic )
        {

            MusicBtn.sprite = sprtMusicOn;
            
        }
        else
        {

            MusicBtn.sprite = sprtMusicOff;
            
        }
        UserPrefs.Save();
    }

    public void ToggleMusic()
    {
        if (UserPrefs.isMusic)
        {

            UserPrefs.isMusic = false;
            GameManager.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);
            MusicBtn.sprite = sprtMusicOff;
            
        }
        else
        {
            UserPrefs.isMusic = true;
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
            MusicBtn.sprite = sprtMusicOn;
           
        }
        UserPrefs.Save();
    }
    /// <summary>
    /// Reset turns all three buttons off first, so only the chosen one shows on: 0 is steer, 1 is
    /// tilt and 2 is touch. Any other value leaves all three off.
    /// </summary>
    public void InitializeControls()
    {
        this.Reset();
        if (UserPrefs.accelerometerFactor == 0)
        {
            steerControl.sprite = sprtSteerCntrlOn;
        }
        else if (UserPrefs.accelerometerFactor == 1)
        {
            tiltControl.sprite = sprtTiltCntrlOn;
        }
        else if (UserPrefs.accelerometerFactor == 2)
        {
            touchControl.sprite = sprtTouchCntrlOn;
        }
    }


    /// <summary>
    /// Unity also calls a method with this name in the editor when the component is added or reset.
    /// </summary>
    void Reset()
    {
        steerControl.sprite = sprtSteerCntrlOff;
        tiltControl.sprite = sprtTiltCntrlOff;
        touchControl.sprite = sprtTouchCntrlOff;
      }

    public void ChangeRestoHigh()
    {

        UserPrefs.resolution = 0; // 0 high, 1 med, 2 low
        GAManager.Instance.LogDesignEvent("SettingsMenu:Graphics:High");

        this.ChangeRes();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

    }
    public void ChangeRestoMed()
    {

        UserPrefs.resolution = 1; // 0 high, 1 med, 2 low
        GAManager.Instance.LogDesignEvent("SettingsMenu:Graphics:Med");
        this.ChangeRes();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }
    public void ChangeRestoLow()
    {
        UserPrefs.resolution = 2; // 0 high, 1 med, 2 low
        GAManager.Instance.LogDesignEvent("SettingsMenu:Graphics:Low");

        this.ChangeRes();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    public void ChangeRes()
    {
        QualitySettings.SetQualityLevel(5 - 2 * UserPrefs.resolution); // 5 high (as GameManager.SetQuality), 3 med, 1 low
    }

    /// <summary>
    /// Differs from InitializeControls only by case. It shows one of the primary or secondary
    /// control panels, chosen by isPrimaryControls.
    /// </summary>
    void initializeControls()
    {
        if (UserPrefs.isPrimaryControls)
        {
            this.secondaryControls.SetActive(false);
            this.primaryControls.SetActive(true);
        }
        else
        {
            this.secondaryControls.SetActive(true);
            this.primaryControls.SetActive(false);
        }
    }

    /// <summary>
    /// Neither switch calls UserPrefs.Save here, unlike the sound and music toggles.
    /// </summary>
    public void SwitchToSecondaryControls()
    {
        UserPrefs.isPrimaryControls = false;
        this.initializeControls();
    }

    public void SwitchToPrimaryControls()
    {
        UserPrefs.isPrimaryControls = true;
        this.initializeControls();
     
    }
    public void PrivacyPolicy()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:PrivacyPolicy");
        // Logs the event, then opens the privacy policy page through the platform's URL handler.
        Application.OpenURL("http://www.gamestudio.example/privacy");


    }

}
