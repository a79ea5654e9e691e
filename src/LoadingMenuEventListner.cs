/*
 * Loading screen that survives the scene change. It shows a hint chosen by level and mutes music.
 * It then loads the gameplay scene asynchronously and waits two more seconds. Finally it enters
 * GAMEPLAY and destroys itself, and OnDestroy clears isloading and unmutes music.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingMenuEventListner : MonoBehaviour
{

    private AsyncOperation async;
    public Text hintText;
    public string[] hintStrings;

    void Awake()
    {
        UserPrefs.isloading = true;
        // Hints cycle by level: with 4 hints, level 5 gives (5-1)%4 = 0. An empty hintStrings
        // array makes the modulo throw.
        int index = (UserPrefs.currentLevel - 1) % hintStrings.Length;
        hintText.text = hintStrings[index];
    }
    void Start()
    {
        Constants.isTaskAssigned = false;
        Constants.currentTask = TaskName.none;

        GTTInfoManager.instance.DeactivateInfo();

        UserPrefs.isloading = true;
        if (UserPrefs.isMusic)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);
        }
        DontDestroyOnLoad(this.gameObject);
        StartCoroutine("LoadingScene");
    }

    void OnDestroy()
    {
        UserPrefs.isloading = false;
        GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
    }

    IEnumerator LoadingScene()
    {

        async = Application.LoadLevelAsync("WelviRa 1");

        yield return async;
        StartCoroutine("OnSceneLoaded");

    }

    IEnumerator OnSceneLoaded()
    {
        yield return new WaitForSeconds(2);
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        Destroy(this.gameObject);
    }
}
