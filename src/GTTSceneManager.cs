/*
 * Persists across scenes and runs scene changes and task outcome checks. ChangeScene records the
 * scenes and starts a coroutine that hides the HUD, fades to the splash, destroys objects listed
 * by FadeInFadeOut, frees memory, then loads the scene asynchronously while filling the loading
 * bar. Each frame while a task is assigned it checks the shared deadline for a fail, then, unless
 * completion waits for a scene change, checks for a positive reward. Both outcomes log analytics,
 * clear the task and reset the scene records to main with no previous scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GTTSceneManager : MonoBehaviour
{
    public static GTTSceneManager instance;

    public string[] scenePaths;
    public SceneName currentScene;
    public SceneName previousScene;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (!Constants.isTaskAssigned)
            return;

        // A fail zeroes the reward, so the completion check that can still run this frame does not
        // also fire.
        CheckForLevelFail();

        if (Constants.showLevelCompleteOnSceneChange)
            return;

        CheckForLevelComplete();
    }

    public void ChangeScene(SceneName newSceneName)
    {
        // Ignoring a repeat request keeps previousScene from being overwritten with the current
        // scene.
        if (currentScene == newSceneName)
            return;

        previousScene = currentScene;
        currentScene = newSceneName;

        if (UserPrefs.currentLevel == 1)
        {
            GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:From" + previousScene + "To" + currentScene);
        }

        // Relies on SceneName declaration order: any scene declared before drive counts as a run
        // scene.
        if (currentScene < SceneName.drive)
            UserPrefs.isRun = true;
        else
            UserPrefs.isRun = false;

        StartCoroutine(LoadSceneAsync());
    }

    IEnumerator LoadSceneAsync()
    {
        SubMenusManager.Instance.DisableHud();
        // Clearing isDriveSafe stops AllowedNoOfHits from counting hits during the switch.
        Constants.isDriveSafe = false;

        // The overlay is cached now; the later checks still pass safely if it is destroyed while
        // the new scene loads.
        FadeInFadeOut fadeInOut = FadeInFadeOut.instance;
        yield return null;

        fadeInOut.SceneSwitchFadeOut();
        // Waits for the roughly one-second splash fade to finish.
        yield return new WaitForSeconds(1f);

        DestroyUnnecessaryAssets();

        yield return null;

        //#Need to check in device, nontheless GC is required so that amount of memory load in device is handled
        System.GC.Collect();

        yield return null;

        // Lookup is offset by one: a scene whose enum value is 1 loads scenePaths[0].
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(scenePaths[(int)currentScene - 1]);
        if(fadeInOut)
            fadeInOut.LoadingActiveState(true);

        while (!asyncLoad.isDone)
        {
            if (fadeInOut)
                fadeInOut.UpdateFillAmount(asyncLoad.progress);

            yield return null;
        }
        // Progress can stop short of 1 before isDone, so the bar is filled after the loop.
        if (fadeInOut)
            fadeInOut.UpdateFillAmount(1);

        yield return null;
        if (fadeInOut)
            fadeInOut.LoadingActiveState(false);

        Constants.userCanControl = true;
        // Restores the info canvas that SceneSwitchFadeOut hid.
        GTTInfoManager.instance.GetComponent<Canvas>().enabled = true;
    }

    void DestroyUnnecessaryAssets()
    {
        foreach (GameObject eachObj in FadeInFadeOut.instance.deletableObjsOnSceneChange)
            Destroy(eachObj);
        Resources.UnloadUnusedAssets();
    }

    void CheckForLevelComplete()
    {
        // A reward above zero is the completion signal.
        if (Constants.rewardLevelComplete > 0)
        {
            if (UserPrefs.currentLevel == 1)
            {
                GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:TaskComplete_" + Constants.currentTask);
            }

            GAManager.Instance.LogDesignEvent("LevelComplete:Level:" + UserPrefs.currentLevel);
            GAManager.Instance.LogDesignEvent("TaskComplete:TaskName:" + Constants.currentTask);
            GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "indoor", "TaskComplete", "TaskName" + Constants.currentTask, Constants.rewardLevelComplete);

            Constants.isTaskAssigned = false;

            if (WelviRa.ManagerOperations.instance != null)
            {
                WelviRa.ManagerOperations.instance.HUD.isCoinAnim = false;
                WelviRa.ManagerOperations.instance.HUD.hudPanel.SetActive(false);                
            }

            GameManager.Instance.ChangeState(GameManager.SoundState.APPLAUSESOUND, GameManager.GameState.LEVELCOMPLETE);

            Constants.currentTask = TaskName.none;
            currentScene = SceneName.main;
            previousScene = SceneName.none;
        }
    }

    void CheckForLevelFail()
    {
        // AllowedNoOfHits and HitsOnFollow pull this deadline forward to force a fail.
        if (Time.time > Constants.endTimeForActiveTask)
        {
            if (UserPrefs.currentLevel == 1)
            {
                GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:TaskFail_" + Constants.currentTask);
            }

            GAManager.Instance.LogDesignEvent("LevelFail:Level:" + UserPrefs.currentLevel);
            GAManager.Instance.LogDesignEvent("TaskFail:TaskName:" + Constants.currentTask);
            GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "indoor", "TaskFail", "TaskName" + Constants.currentTask, 0);

            Constants.isTaskAssigned = false;
            GameManager.Instance.ChangeState(GameManager.GameState.CRASHED);
            Constants.currentTask = TaskName.none;
            Constants.rewardLevelComplete = 0;
            currentScene = SceneName.main;
            previousScene = SceneName.none;
        }
    }

    public void ActivityStart()
    {
        Debug.Log("CurrentLevel: " + UserPrefs.currentLevel);
        //#Ads
        AdsManager.Instance.ShowAdOnActivityStart();

        //#GA
        GAManager.Instance.LogDesignEvent("LevelStart:Level:" + UserPrefs.currentLevel);
        GAManager.Instance.LogDesignEvent("TaskStart:TaskName:" + Constants.currentTask);
        GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "indoor", "TaskStart", "TaskName" + Constants.currentTask, 0);

        if (UserPrefs.currentLevel == 1)
        {
            GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:TaskAssign" + Constants.currentTask);
        }
    }

    void OnEnable()
    {
        instance = this;
    }

    void OnDisable()
    {
        instance = null;
    }
}
