/*
 * Runs the in-game HUD: it turns UI button presses into public static input flags and ramped
 * values that other code can read, picks which control sets are visible from the current control
 * type and UserPrefs.accelerometerFactor, and opens shop, hospital, vehicle-purchase and
 * pedestrian-conversation panels. The onPress handlers only record flags, and FixedUpdate turns
 * those flags into steerPressedTime, accelPressedTime and reversePressedTime on every tick.
 * changecontrols reads controlType, which only UpdateControls sets, and runs again on enable,
 * disable, Start and when a conversation ends. Several flows span two calls: ShowVehicleBuyPopup
 * stores the seller that OnBuyVehicleClicked charges against, and StartConversationWithPedestarian
 * stores the pedestrian that the offer and cancel handlers act on.
 */
using WelviRa;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HUDMenuEventListner : MonoBehaviour
{
    public GameObject hudPanel;
    public GameObject MiniMap;
    public GameObject TimePanel;
    public Text TimeString;
    public GameObject GunAssembleGame;
    public GameObject GraffittiButton;
    /// <summary>
    /// Filled by ColorStars, which indexes this array up to the star count it is given.
    /// </summary>
    public Image[] Stars;
    public Sprite NormalImage;
    public Sprite YellowImage;
    [Header("Tank Controls")]
    public GameObject TankControls;
    public GameObject CutSceneSkipButton;
    public GameObject ContinueButton;
    public Transform MessagePanel;
    public Text MessageText;
    public Transform TempMessagePanel;
    public Text TempMessageText;
    public GameObject MissionStartButton;
    public GameObject WeaponSwitchBtn;
    public GameObject HelicopterControls;
    /// <summary>
    /// Holds the enum's default value until UpdateControls assigns it, and selects the branch
    /// changecontrols takes.
    /// </summary>
    ControlType controlType;
    GameObject Player;
    GameObject Pedestarian;
    public GameObject[] switchableObjects;
    public GameObject SitButtonRoot;
    public Image healthBar;
    public Text healthKits;
    public SteeringWheel steeringWheel;
    /// <summary>
    /// These static flags and timers are shared by every instance and outlive a scene load, so
    /// Start resets them to keep presses from an earlier HUD from carrying over.
    /// </summary>
    public static bool isAccel = false;
    public static bool isReverse = false;
    public static bool isLeft = false;
    public static bool isRight = false;
    public static bool isBrakePressed = false;
    /// <summary>
    /// When true, the forward button drives isReverse instead of isAccel. onClickFwdDrive sets it
    /// to true and onClickRwdDrive sets it to false.
    /// </summary>
    bool isBackDrive = false;
    AudioSource soundManagerAudio;
    bool soundChanged = false;
    Vector3 org;
    public GameObject getInCar, getOutCar;
    /// <summary>
    /// Amount added to a ramped input on each FixedUpdate call. After 20 calls with the accelerate
    /// flag held, accelPressedTime is 0.5.
    /// </summary>
    float factor = 0.025f;
    /// <summary>
    /// In button-steering mode this goes negative while left is held and positive while right is
    /// held. The other modes overwrite it directly.
    /// </summary>
    public static float steerPressedTime = 0.0f;
    public static float accelPressedTime = 0.0f;
    public static float reversePressedTime = 0.0f;
    public static float brakePressedTime = 0.0f;
    public static bool isPaused = false;
    /// <summary>
    /// Seconds accumulated in FixedUpdate and shown in timerLabel as minutes and seconds.
    /// </summary>
    public float time = 0f;
    public Text timerLabel;
    public Text DialogueText;
    public Text activityText;
    public GameObject leftSteerBtn;
    public GameObject rightSteerBtn;
    public GameObject[] NewControls;
    public GameObject[] OldControls;
    public Button ConversationCancelButton;
    public Button OfferDanceBtn;
    public Button OfferDrinkBtn;
    public Image DialogueBg;
    public Image PlayerOn;
    public Image PlayerOff;
    public Image PedestarianOn;
    public Image PedestarianOff;
    public GameObject activityPopup;
    public Text coinText;
    public bool isCoinAnim;
    public ActivityTrigger.ActivityType acType;
    public bool isScene;
    public SceneName sceneName;
    public GameObject respawnButton;
    private bool respawnButtonEnabled;
    private IEnumerator respawnButtonCoroutine;
    /// <summary>
    /// Seller of the vehicle on offer. ShowVehicleBuyPopup sets it and OnBuyVehicleClicked reads
    /// it, so the popup must be shown before a purchase is handled.
    /// </summary>
    private CarForSale vehicleBuyCaller;
    public static bool isAttack = false;
    public GameObject startTalkBtn;
    /// <summary>
    /// Replaced only when EnableStartTalkBtn receives a non-null pedestrian, so hiding the button
    /// keeps the last one.
    /// </summary>
    private GameObject currentPedestrian;
    public GameObject punchBtn;
    /// <summary>
    /// Cycles 0, 1, 2 across drink offers; OnClickOfferDrinkBtn accepts the offer when it is 0 or
    /// 1.
    /// </summary>
    int choice = 0;

    public Sprite[] weaponSprites;
    public Image WeaponImage;
    public Sprite[] fightImages;
    public Image fightBtn;

    public void UnRegisterButton()
    {
        // Clears the EventSystem selection so the last pressed button no longer counts as
        // selected.
        EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(null);
    }

    public void ShowTime(string timeString)
    {
        // Activates the time panel on first use only, then updates the text on every call.
        if (!TimePanel.activeSelf)
        {
            TimePanel.SetActive(true);
        }
        TimeString.text = timeString;
    }
 
    void OnEnable()
    {
        // Raises the ads flag and refreshes the controls each time the HUD is enabled. Until
        // mission 1 is cleared, it also activates the first child of the get-in-car button.
        AdsManager.Instance.isLevelStart = true;
        changecontrols();
        if (!UserPrefs.IsMissionCleared(1) && getInCar)
        {
            getInCar.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    public void ContinueButtonEvent()
    {
        // The level-complete call runs first, then the button hides itself so it can't be pressed
        // twice.
        WelviRa.ManagerOperations.instance.LevelCompleteReal();

        ContinueButton.SetActive(false);
    }
    public void ColorStars(int starCount)
    {
        // Every star is reset first, so lowering the count clears stars that were lit before. With
        // three stars and starCount 2, stars 0 and 1 turn yellow and star 2 stays normal. A count
        // above Stars.Length throws IndexOutOfRangeException.
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].sprite = NormalImage;
        }
        for (int i = 0; i < starCount; i++)
        {
            Stars[i].sprite = YellowImage;
        }
    }
    public void ShowMessage(string message, float Time = -100)
    {


        MessageText.text = message;
        MessagePanel.gameObject.SetActive(true);
    }

    public void HideMessagePanel()
    {
        // Hides the panel through the coroutine with no delay.
        StartCoroutine(HideMessage(0.0f));
    }

    public void StartMission()
    {
        MissionManager.Instance.StartCurrentlyHighlightedMission();
    }

    IEnumerator HideMessage(float delay)
    {
        yield return new WaitForSeconds(delay);

        MessagePanel.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Refreshes the control layout again when the HUD is disabled.
        changecontrols();
    }

    public void SkipCutSceneButtonEvent()
    {
        CutSceneManager.Instance.currentCutScene.SkipCutScene();
    }
    void Start()
    {
        // Sit button starts hidden.
        if (SitButtonRoot)
        {
            SitButtonRoot.SetActive(false);
        }
        // Runs before isCoinAnim is set true below. Unless isCoinAnim was set in the Inspector,
        // this first call writes the cash directly, giving the label a number that later animated
        // calls can parse.
        UpdateCoinText();
        UpdateHealthKitsText();
        // Stored, though ShowRespawnButton creates a new iterator before each run.
        respawnButtonCoroutine = RespawnButtonCoroutine();
        if (WeaponSwitchBtn)
        {
            WeaponSwitchBtn.SetActive(UserPrefs.HasWeapon());
        }
        if (UserPrefs.isMusic)
        {
            SoundManager.Instance.GetComponent<AudioSource>().mute = false;
            SoundManager.Instance.GetComponent<AudioSource>().enabled = true;
            SoundManager.Instance.GetComponent<AudioSource>().Play();
        }
        isBrakePressed = false;
        isReverse = false;
        isAccel = false;
        isLeft = false;
        isRight = false;
        steerPressedTime = 0;
        accelPressedTime = 0;
        brakePressedTime = 0;

        // Registers this HUD object with the sub-menu manager before the layout is applied.
        SubMenusManager.Instance.SetHud(this.gameObject);
        changecontrols();
        UpdateHealthKitsText();
        isCoinAnim = true;
    }

    public void UpdateHealthKitsText()
    {
        if (healthKits)
        {
            // Shows the kit count as stored in player data. Call again after the count changes.
            healthKits.text = PlayerDataController.Instance.playerData.GetPlayerMedicalKits().ToString();
        }
    }

    public void UseHealthKit()
    {
        // Restores TotalHealth to OriginalHealth only when at least one kit is held. This method
        // doesn't refresh the kit label, so UpdateHealthKitsText must be called to show the new
        // count.
        if (PlayerDataController.Instance.playerData.GetPlayerMedicalKits() > 0)
        {
            PlayerDataController.Instance.playerData.SetPlayerMedicalKits(-1);
            WelviRa.ManagerOperations.instance.player.GetComponent<CharacterHealthManager>().TotalHealth = WelviRa.ManagerOperations.instance.player.GetComponent<CharacterHealthManager>().OriginalHealth;
        }
    }

    public void OpenHospital()
    {
        WelviRa.ManagerOperations.instance.hospitalManager.HospitalPanel.SetActive(true);
    }

    void OnDestroy()
    {
        if (soundManagerAudio)
            soundManagerAudio.volume *= 2;
    }

    void FixedUpdate()
    {
        // Keyboard shortcut that cycles to the next weapon.
        if (Input.GetKeyDown(KeyCode.T))
        {
            SwitchWeapon(true);
        }

        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so time advances by that
        // step on each call.
        time += Time.deltaTime;
        if (timerLabel)
        {
            // Minutes and zero-padded seconds. For time = 125.4, Floor(125.4/60) = 2 and
            // Floor(125.4 % 60) = 5, so the label shows "2 : 05".
            timerLabel.text = string.Format("{0:0} : {1:00}", Mathf.Floor(time / 60), Mathf.Floor(time % 60));
        }

        // Mode 2 is button steering. Holding left or right shifts steerPressedTime by factor on
        // every tick, and the release handlers reset it to 0.
        if (UserPrefs.accelerometerFactor == 2)
        {
            if (isLeft)
            {
                steerPressedTime -= factor;
            }
            else if (isRight)
            {
                steerPressedTime += factor;
            }
        }
        // Mode 0 copies the on-screen steering wheel's input every tick.
        if (UserPrefs.accelerometerFactor == 0)
        {
            steerPressedTime = steeringWheel.GetInput();
        }
        // Mode 1 is tilt steering with a dead zone. When |acceleration.x| is 0.2 or less, the
        // previous value is kept. At x = 0.3 the value becomes 0.45.
        if (UserPrefs.accelerometerFactor == 1)
        {
            if (UnityEngine.Input.acceleration.x * 2 < -0.4f || UnityEngine.Input.acceleration.x * 2 > 0.4f)
                steerPressedTime = Input.acceleration.x * 1.5f;
        }
        // Accelerate and reverse ramp up by factor per tick and exclude each other. Releasing both
        // resets both to zero.
        if (isAccel)
        {
            accelPressedTime = factor + accelPressedTime;
            reversePressedTime = 0.0f;

        }
        else if (isReverse)
        {
            reversePressedTime = factor + reversePressedTime;
            accelPressedTime = 0.0f;
        }
        else
        {
            accelPressedTime = 0.0f;
            reversePressedTime = 0.0f;
        }
       // Brake is checked last, so while it is held it overrides any ramp built above in the same
       // tick.
       if(isBrakePressed)
        {
            accelPressedTime = 0.0f;
            reversePressedTime = 0.0f;
        }
    }
    /// <summary>
    /// Animates label from startingValue to target over 0.7 s of scaled time. Counting from 100 to
    /// 200, the label reads 150 at 0.35 s. The last line writes the exact target, because the float
    /// Lerp and int cast can be off or never reach it.
    /// </summary>
    IEnumerator CountTo(Text label, long target, int startingValue)
    {
        yield return new WaitForSeconds(0f);
        float duration = 0.70f;
        int start = startingValue;
        float timer = 0f;
        while (timer < duration)
        {
            float progress = timer / duration;
            startingValue = (int)Mathf.Lerp(start, target, progress);
            label.text = startingValue.ToString();
            yield return null;
            timer += Time.deltaTime;
        }
        label.text = target.ToString();
    }

     /// <summary>
     /// Animated mode parses the label's current text as the start value, so the label must already
     /// hold a plain integer or int.Parse throws.
     /// </summary>
     public void UpdateCoinText()
    {
        if (coinText)
        {
            if (isCoinAnim)
            {
                int _start = int.Parse(coinText.text);
                StartCoroutine(CountTo(coinText, PlayerDataController.Instance.playerData.GetPlayerCash(), _start));
            }
            else
            {
                coinText.text = PlayerDataController.Instance.playerData.GetPlayerCash().ToString();
            }
        }
    }

    public void onClickHorn()
    {
    }
    
    public void onClickPauseButton()
    {
        // Pausing is allowed only from the gameplay state. Setting timeScale to 0 also halts
        // WaitForSeconds coroutines and Invoke calls until it is restored.
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
        isPaused = true;
        Time.timeScale = 0;      
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.PAUSED);
    }

    public void ShowActivityText(string text,bool value)
    {
        // While no task is assigned, the message panel and the activity popup are shown in turn,
        // one replacing the other.
        if (!Constants.isTaskAssigned)
        {
            MessagePanel.gameObject.SetActive(!value);
        }
        activityText.text = text;   
        activityPopup.SetActive(value);
    }
    //To Shop 
    public void StartActivity()
    {
        // Scene-type activities block player control and load a scene. Others fade the screen and
        // open an in-scene panel.
        if (!isScene)
        StartCoroutine(FadeOutFadeIn());
        else
        {
            Constants.userCanControl = false;
            GTTSceneManager.instance.ChangeScene(sceneName);
            GAManager.Instance.LogDesignEvent("GamePlay:" + sceneName.ToString());
        }
    }
    IEnumerator FadeOutFadeIn()
    {
        FadeInFadeOut fadeInOut = FadeInFadeOut.instance;
        fadeInOut.FadeOutFadeIn();
        // The panel opens 1.5 s into the fade. Invoke uses scaled time, so it waits while the game
        // is paused.
        Invoke("EnablePanel", 1.5f);

        yield return new WaitForSeconds(2f);
    }
    /// <summary>
    /// Hides the HUD, minimap, main camera and map and marks the player as in a shop. acType then
    /// selects which panel opens, and other activity types only hide the view.
    /// </summary>
    void EnablePanel()
    {
        MiniMap.SetActive(false);
        activityPopup.SetActive(false);
        UserPrefs.isActivity = true;
        hudPanel.SetActive(false);
        WelviRa.ManagerOperations.instance.MainCamera.SetActive(false);
        WelviRa.ManagerOperations.instance.Map.SetActive(false);
        WelviRa.ManagerOperations.instance.InShop = true;

        switch (acType)
        {
            case ActivityTrigger.ActivityType.HOSPITAL:
                GAManager.Instance.LogDesignEvent("GamePlay:Hospital");
                WelviRa.ManagerOperations.instance.hospitalManager.HospitalPanel.SetActive(true);
                break;
            case ActivityTrigger.ActivityType.BARBER:
                GAManager.Instance.LogDesignEvent("GamePlay:BarberShop");
                WelviRa.ManagerOperations.instance.HUD.MessagePanel.gameObject.SetActive(false);
                WelviRa.ManagerOperations.instance.barberShopManager.barberShopPanel.SetActive(true);
                WelviRa.ManagerOperations.instance.barberShopManager.setStats();
                break;
            case ActivityTrigger.ActivityType.BUY_WEAPON:
                GAManager.Instance.LogDesignEvent("GamePlay:WeaponShop");
                WelviRa.ManagerOperations.instance.WeaponShopManager.gameObject.SetActive(true);
                break;
        }
    }

    public void LeaveShop()
    {
        // Restores normal time, then reverses what EnablePanel hid.
        Time.timeScale = 1f;
        WelviRa.ManagerOperations.instance.InShop = false;
        WelviRa.ManagerOperations.instance.MainCamera.SetActive(true);
        MiniMap.SetActive(true);
        WelviRa.ManagerOperations.instance.HUD.MessagePanel.gameObject.SetActive(true);
        WelviRa.ManagerOperations.instance.Map.SetActive(true);
        WelviRa.ManagerOperations.instance.HUD.hudPanel.SetActive(true);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }
    public void onClickCameraButton()
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
    }

    public void onPressAccelerateForward(bool isDown)
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
        // Both flags are cleared first so at most one of them is true. isBackDrive then sends the
        // press to accelerate or reverse.
        isAccel = false;
        isReverse = false;
        if (!isBackDrive)
        {
            isAccel = isDown;
        }
        else
        {
            isReverse = isDown;
        }

         if (isDown)
        {
        }
        else
        {
            if (soundChanged)
            {          
                soundManagerAudio.volume *= 4;
                soundChanged = false;
            }
        }
        Debug.Log("onPressAccelerateForward " + isDown);
    }

    public void onPressBrake(bool isDown)
    {

        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
        // Zeroes acceleration at once on press. FixedUpdate keeps both ramps at zero while the
        // brake is held.
        isBrakePressed = isDown;
        if (isDown)
        {
            accelPressedTime = 0.0f;
        }
    }


    public void onClickFwdDrive()
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
        isBackDrive = true;
    }
    public void onClickRwdDrive()
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
        isBackDrive = false;
    }

    public void onPressTurnLeft(bool isDown)
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
        // Any release resets steering to 0. If right is still held, its ramp restarts from zero on
        // the next tick.
        isLeft = isDown;
        if (!isDown)
        {
            steerPressedTime = 0.0f;
        }
    }

    public void onPressTurnRight(bool isDown)
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
        isRight = isDown;
        if (!isDown)
        {
            steerPressedTime = 0.0f;
        }
    }

    public void onPressRespawn(bool isDown)
    {
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
    }

    public void changecontrols()
    {
        // Exceptions from unassigned references are logged and not rethrown, so OnEnable, Start
        // and the conversation code keep running.
        try
        {
            switch (controlType)
            {
                case ControlType.Car:
                    // The steering wheel is shown only in mode 0, the left and right buttons only
                    // in mode 2, and the NewControls set only in mode 1. In Car mode, a value
                    // outside 0 to 2 leaves the current layout as it is.
                    if (UserPrefs.accelerometerFactor == 0)
                    {
                        leftSteerBtn.SetActive(false);
                        rightSteerBtn.SetActive(false);
                        steeringWheel.gameObject.SetActive(true);
                        foreach (var control in OldControls)
                        {
                            control.SetActive(true);
                        }
                        foreach (var control in NewControls)
                        {
                            control.SetActive(false);
                        }
                    }
                    else if(UserPrefs.accelerometerFactor == 1)
                    {
                        leftSteerBtn.SetActive(false);
                        rightSteerBtn.SetActive(false);
                        steeringWheel.gameObject.SetActive(false);
                        foreach (var control in OldControls)
                        {
                            control.SetActive(false);
                        }
                        foreach (var control in NewControls)
                        {
                            control.SetActive(true);
                        }
                        steeringWheel.gameObject.SetActive(false);
                    }
                    else if(UserPrefs.accelerometerFactor == 2)
                    {
                        leftSteerBtn.SetActive(true);
                        rightSteerBtn.SetActive(true);
                        steeringWheel.gameObject.SetActive(false);
                        foreach (var control in OldControls)
                        {
                            control.SetActive(true);
                        }
                        foreach (var control in NewControls)
                        {
                            control.SetActive(false);
                        }
                        steeringWheel.gameObject.SetActive(false);
                    }
                    break;
                // On foot, every driving control set is hidden.
                case ControlType.Person:
                    leftSteerBtn.SetActive(false);
                    rightSteerBtn.SetActive(false);
                    steeringWheel.gameObject.SetActive(false);
                    foreach (var control in OldControls)
                    {
                        control.SetActive(false);
                    }
                    foreach (var control in NewControls)
                    {
                        control.SetActive(false);
                    }
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void OnParkingComplete()
    {
    }


    /// <summary>
    /// These three methods set the enter/exit button pair to one of three states: enter only,
    /// neither, or exit only. Each reference is null-checked.
    /// </summary>
    public void EnterButtonSprite()
    {
        if(getInCar)
        {

            getInCar.SetActive(true);
        }
        if(getOutCar)
        {
            getOutCar.SetActive(false);
        }
    }

    public void stopButtonSprite()
    {
        if (getInCar)
        {
            getInCar.SetActive(false);
        }
        if (getOutCar)
        {
            getOutCar.SetActive(false);
        }
    }
    public void ExitButtonSprite()
    {
        if (getInCar)
        {
            getInCar.SetActive(false);
        }
        if (getOutCar)
        {
            getOutCar.SetActive(true);
        }
    }

    public void ToggleSwitchableObjects(bool active)
    {
        // NewControls always take the opposite state, so passing true hides them.
        foreach (var item in switchableObjects)
        {
            item.SetActive(active);
        }

        foreach (var item in NewControls)
        {
            item.SetActive(!active);
        }
    }

    public void ToggleSitButton()
    {
        if (WelviRa.ManagerOperations.instance.player)
        {
            if (WelviRa.ManagerOperations.instance.player.carControl)
            {
                // A non-negative car index is stored one-based, so index 0 becomes currentVehicle
                // 1.
                if (WelviRa.ManagerOperations.instance.player.carControl.carIndex >= 0)
                {
                    UserPrefs.currentVehicle = WelviRa.ManagerOperations.instance.player.carControl.carIndex + 1;
                }
                // Each controller present triggers its own SitButtonPressed call, so more than one
                // call can run in a single press.
                WelviRa.ManagerOperations.instance.player.SitButtonPressed(false, false, false);
            }
            if (WelviRa.ManagerOperations.instance.player.tankController)
            {             
                WelviRa.ManagerOperations.instance.player.SitButtonPressed(false,true);
            }
            if (WelviRa.ManagerOperations.instance.player.heliController)
            {
                WelviRa.ManagerOperations.instance.player.SitButtonPressed(false, false, true);
            }
            // During a mission, once the target list has entries, points the map signal at the
            // current target, draws a path from the player to it and repeats the mission hint.
            if (Constants.isMissionStarted)
            {
                UnityEngine.Debug.Log("Oh Yeah");
                if (WelviRa.ManagerOperations.instance.missionManager.CurrentMission.MissionTargetPoints.HasTargets())
                {
                    UnityEngine.Debug.Log("Yeah");                 
                    if (WelviRa.ManagerOperations.instance.missionManager.CurrentMission.MissionTargetPoints.HasTarget())
                    {
                        UnityEngine.Debug.Log("Fixed");
                    }
                    Map.MapSignalManager.instance.target = WelviRa.ManagerOperations.instance.missionManager.CurrentMission.MissionTargetPoints.GetTarget().transform;
                    Map.MapSignalManager.instance.ShowPath(WelviRa.ManagerOperations.instance.player.transform, WelviRa.ManagerOperations.instance.missionManager.CurrentMission.MissionTargetPoints.GetTarget().transform);
                    WelviRa.ManagerOperations.instance.missionManager.CurrentMission.GiveSuggestion();
                }
            }
        }
    }
    
    public void UpdateControls(WelviRa.ControlType newControlType)
    {
        // The only place controlType changes. The layout is rebuilt right away.
        controlType = newControlType;
        changecontrols();
    }

    public void ToggleButtonForSit(WelviRa.PersonMode person)
    {
    }

    public void SetCurrentHealth(float newHealth)
    {
        // A health value of exactly 0 hides the whole bar through its parent. Image.fillAmount
        // clamps to the 0 to 1 range.
        if(newHealth==0)
        {
            healthBar.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            healthBar.transform.parent.gameObject.SetActive(true);
        }
        healthBar.fillAmount =  newHealth;
    }

    public void SetCurrentArmor(float newArmor)
    {
    }

    public void ResetHealthAndArmor()
    {
        // With health 0, the health bar ends up hidden.
        SetCurrentArmor(0);
        SetCurrentHealth(0);
    }

    public void OnRespawnButtonPressed()
    {
        // Hides the button before repositioning. ManagerOperations is used when it exists, and
        // StuntsManager otherwise.
        respawnButton.SetActive(false);
        if(ManagerOperations.instance)
             ManagerOperations.instance.player.ResetVehicle();
        else if(StuntsManager.instance)
        {
            StuntsManager.instance.RepositionPlayerCar();
        }
     
    }

    public void ShowRespawnButton()
    {
        // An already visible button returns early, so runs don't overlap. A new iterator is made
        // each time because a finished IEnumerator can't be restarted.
        if (respawnButton.activeSelf)
        {
            return;
        }
        respawnButtonCoroutine = RespawnButtonCoroutine();
        StartCoroutine(respawnButtonCoroutine);
    }

    public IEnumerator RespawnButtonCoroutine()
    {
        // Keeps the button up for 2 s of scaled time.
        respawnButton.SetActive(true);
        respawnButtonEnabled = true;
        yield return new WaitForSeconds(2);
        respawnButton.SetActive(false);
        respawnButtonEnabled = false;
    }

    #region New Traffic Car
    public void EnableEnterTrafficCarButton(EnterTrafficCar _car, bool enable = true)
    {
        // Passing true enters the car at once; no button is shown.
        if (enable)
        {
            OnClickEnterTrafficCarButton(_car);
        }
    }
    public void OnClickEnterTrafficCarButton(EnterTrafficCar _car)
    {
        Debug.LogError("OnClickEnterTrafficCarButton :");
        _car.GetInCarHandling();
    }
    public void EnableExitTrafficCarButton(EnterTrafficCar _car, bool enable = true)
    {
        if (enable)
        {
            OnClickExitTrafficCarButton(_car);
        }
    }
    public void OnClickExitTrafficCarButton(EnterTrafficCar _car)
    {
        Debug.LogError("OnClickExitTrafficCarButton :");
    }
    public void EnableTrafficCarControls(bool enable = true)
    {
        Debug.LogError("EnableTrafficCarControls :" + enable);      
    }
    
    #endregion New Traffic Car

    #region New Vehicle Shop
    public void ShowVehicleBuyPopup(CarForSale carSeller)
    {
        // Blocks player control until the buy or cancel handler restores it.
        Constants.userCanControl = false;

        vehicleBuyCaller = carSeller;
        // Resources.Load returns null when the prefab is missing, and Instantiate then throws.
        GameObject _shopPopup = Instantiate(Resources.Load("MenusNew/SubMenusNew/BuyVehicle")) as GameObject;
        BuyVehicle buyVehicle = _shopPopup.GetComponent<BuyVehicle>();
        buyVehicle.UpdateText(vehicleBuyCaller.carStats.name, carSeller.carStats.price, carSeller.carStats.topspeed, carSeller.carStats.accel, carSeller.carStats.control);
    }

    public void OnBuyVehicleClicked()
    {
        // Control comes back whether or not the purchase succeeds. With 5000 cash and a 3000
        // price, -3000 is passed to SetPlayerCash and the seller is told the purchase went
        // through; below the price, the out-of-coins state is entered.
        Constants.userCanControl = true;
        if(PlayerDataController.Instance.playerData.GetPlayerCash() >= vehicleBuyCaller.carStats.price)
        {
            PlayerDataController.Instance.playerData.SetPlayerCash(-vehicleBuyCaller.carStats.price);
            vehicleBuyCaller.VehiclePurchaseSuccessful();
        }
        else
        {
            GameManager.Instance.ChangeState(GameManager.GameState.OUTOFCOINS);
        }
    }    
    public void OnCancelVehicleClicked()
    {
        Constants.userCanControl = true;
    }
    #endregion

    #region Punch
    public void OnClickPunch()
    {
        // isAttack stays true until OnDeSelectPunch clears it.
        isAttack = true;
        WelviRa.ManagerOperations.instance.player.GetComponent<WeaponsHandler>().OnFireButtonPressed();
        if (WelviRa.ManagerOperations.instance.ActiveTutorial != null)
        {
            // A press closes an active melee or shooting tutorial.
            switch (WelviRa.ManagerOperations.instance.ActiveTutorial.type)
            {
                case TutorialType.MELEE_FIGHT:
                case TutorialType.SHOOTING:
                    WelviRa.ManagerOperations.instance.ActiveTutorial.Toggle_Tutorial(false);
                    break;
            }
        }
    }
    public void OnDeSelectPunch()
    {
        isAttack = false;
    }
    #endregion

    #region Pedestrian Conversation
    public void EnableStartTalkBtn(bool status,GameObject _pedestrian = null)
    {
        if(_pedestrian != null)
        {
            currentPedestrian = _pedestrian;
        }
        startTalkBtn.SetActive(status);
    }

    public void OnClickStartTalktoPedestrian()
    {
        if(currentPedestrian != null)
        {
            // Stops the pedestrian and hides the punch button, but only when a pedestrian has been
            // stored.
            currentPedestrian.GetComponent<PedestrianTalkTrigger>().StopPedestrian();
            punchBtn.SetActive(false);
        }
    }

    public void StartConversationWithPedestarian(GameObject pedestarian,GameObject player)
    {
        // Stores both objects for the offer and cancel handlers that follow. Every driving control
        // is hidden while the dialogue is open.
        Player = player;
        Pedestarian = pedestarian;
        EnableStartTalkBtn(false,null);
        foreach (var control in OldControls)
        {
            control.SetActive(false);
        }
        foreach (var control in NewControls)
        {
            control.SetActive(false);
        }
        DialogueText.gameObject.SetActive(true);    
        DialogueBg.gameObject.SetActive(true);
        PlayerOn.gameObject.SetActive(true);
        DialogueText.text =  "Hye, Lets go out for Lunch.";
        // Only the dance offer button is shown here.
        OfferDanceBtn.gameObject.SetActive(true);
       ConversationCancelButton.gameObject.SetActive(true);
    }

    public void OnClickCancelConversationButton()
    {
        // Rebuilds the controls for the current control type, then hides every dialogue element
        // and blocks talking to this pedestrian for a while. Pedestarian must already be set by
        // StartConversationWithPedestarian.
        changecontrols();
        DialogueText.gameObject.SetActive(false);
        DialogueBg.gameObject.SetActive(false);
        
        OfferDanceBtn.gameObject.SetActive(false);
        OfferDrinkBtn.gameObject.SetActive(false);
        ConversationCancelButton.gameObject.SetActive(false);
        PlayerOn.gameObject.SetActive(false);
        PedestarianOn.gameObject.SetActive(false);
        punchBtn.SetActive(true);
        EnableStartTalkBtn(false, null);
        Pedestarian.GetComponent<PedestrianTalkTrigger>().DisableTalkForAWhile();
    }

    public void OnClickOfferDrinkBtn()
    {
        PlayerOn.gameObject.SetActive(false);
        PedestarianOn.gameObject.SetActive(true);
        OfferDanceBtn.gameObject.SetActive(false);
        OfferDrinkBtn.gameObject.SetActive(false);
        ConversationCancelButton.gameObject.SetActive(false);
        EnableStartTalkBtn(false, null);
        Pedestarian.GetComponent<PedestrianTalkTrigger>().DisableTalkForAWhile();
        // Across calls choice runs 0, 1, 2, so the first two offers are accepted, the third is
        // declined, and the cycle repeats. An accepted offer starts the lunch task with a deadline
        // 600 s after Time.time and saves the companion flag.
        if (choice < 2)
        {
            DialogueText.text = "Ok, Let's Go.";
            GTT_TriggerManager.instance.enablepedistarian(Pedestarian);
            Constants.endTimeForActiveTask = Time.time + 600;
            Constants.isTaskAssigned = true;
            Constants.currentTask = TaskName.PedestrianToLunch;
            StartCoroutine(EndConvo());
            UserPrefs.isWithPedistrian = true;
            UserPrefs.Save();
            GTT_TriggerManager.instance.ResetTriggers();
        }
        else
        {
            DialogueText.text = "Sorry, I am getting late from work!";
            StartCoroutine(EndConvo());
        }
        choice++;
        choice = choice % 3;
    }
    public void OnClickOfferDanceBtn()
    {
        PlayerOn.gameObject.SetActive(false);
        PedestarianOn.gameObject.SetActive(true);
        System.Random random = new System.Random();
        // Next's upper bound is exclusive, so the result is 0 or 1 and accepted and declined are
        // equally likely.
        int randomNumber = random.Next(0, 2);
         OfferDanceBtn.gameObject.SetActive(false);
         OfferDrinkBtn.gameObject.SetActive(false);
         ConversationCancelButton.gameObject.SetActive(false);
        EnableStartTalkBtn(false, null);
        Pedestarian.GetComponent<PedestrianTalkTrigger>().DisableTalkForAWhile();
        if (randomNumber == 0)
        {
            DialogueText.text =  "Ok, Let's Go.";
            GTT_TriggerManager.instance.enablepedistarian(Pedestarian);
            Constants.endTimeForActiveTask = Time.time + 600;
            Constants.isTaskAssigned = true;
            Constants.currentTask = TaskName.PedestrianToLunch;
            StartCoroutine(EndConvo());
            UserPrefs.isWithPedistrian = true;
            UserPrefs.Save();
            GTT_TriggerManager.instance.ResetTriggers();
        }
        else if(randomNumber == 1)
        {
            DialogueText.text =  "Sorry, I am getting late from work!";
            StartCoroutine(EndConvo());
        }
     }
    IEnumerator EndConvo()
    {
        // The reply stays up for 2 s of scaled time before the conversation closes.
        yield return new WaitForSeconds(2f);
        OnClickCancelConversationButton();
    }
    #endregion

    public void SwitchMap()
    {
        Map.MapHandler.instance.SwitchMap();
    }

    public void SwitchWeapon(bool isNext)
    {
        if (WelviRa.ManagerOperations.instance.player)
        {
            WelviRa.ManagerOperations.instance.player.GetComponent<WelviRa.WeaponsHandler>().SwitchWeapon(isNext);
        }

        // A draw-weapon tutorial is closed even when there is no player.
        if (WelviRa.ManagerOperations.instance.ActiveTutorial != null && WelviRa.ManagerOperations.instance.ActiveTutorial.type == TutorialType.DRAWWEAPON)
        {
            WelviRa.ManagerOperations.instance.ActiveTutorial.Toggle_Tutorial(false);
        }
    }

    public void setWeaponImage(int id)
    {
        WeaponImage.enabled = true;
        // id must be a valid index into weaponSprites.
        WeaponImage.sprite = weaponSprites[id];
        if(id == 9) // if Fist
        {
            // fightImages[0] is used for id 9, and fightImages[1] for any other id.
            fightBtn.sprite = fightImages[0];
        }
        else // if Gun
        {
            fightBtn.sprite = fightImages[1];
        }
    }

    public void OnClickStoreBtn()
    {
        // Logs the visit, then opens the cash store panel.
        GAManager.Instance.LogDesignEvent("GamePlay:CashShop");
        WelviRa.ManagerOperations.instance.storePanel.SetActive(true);
    }
}
