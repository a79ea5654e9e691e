using UnityEngine;
using WelviRa;

// One cut-scene shot: while active it replaces the main camera and HUD for Duration seconds.
public class CutSceneCamera : MonoBehaviour
{
    public SceneName SceneName = SceneName.main;
    public float Duration;

    void OnEnable()
    {
        ManagerOperations.instance.MainCamera.SetActive(false);
        ManagerOperations.instance.HUD.hudPanel.SetActive(false);
        ManagerOperations.instance.HUD.CutSceneSkipButton.SetActive(true);
        Invoke("SkipCutScene", Duration);
    }

    // Ends the shot (on time or from the skip button): after the closing one (score reached) the player
    // continues to the level's end, after any other the mission's gameplay goes on.
    public void SkipCutScene()
    {
        CancelInvoke("SkipCutScene");
        ManagerOperations.instance.HUD.CutSceneSkipButton.SetActive(false);
        gameObject.SetActive(false);
        Constants.CurrentCutSceneIndex++;
        MissionEntity mission = MissionManager.Instance.CurrentMission;
        if (ManagerOperations.instance.Score >= mission.RequiredScore)
        {
            ManagerOperations.instance.HUD.ContinueButton.SetActive(true);
        }
        else
        {
            mission.StartMissionGameplay();
        }
    }
}
