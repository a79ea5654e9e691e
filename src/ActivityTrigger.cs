/*
 * Hands this entrance's settings to the shared HUD on entry and hides the popup text on exit; the
 * HUD keeps whatever values the last entered trigger wrote.
 */
using UnityEngine;
using WelviRa;

// Shop entrance in the city: offers the activity popup while the player stands in the trigger.
public class ActivityTrigger : MonoBehaviour
{
    public enum ActivityType
    {
        HOSPITAL,
        BARBER,
        BUY_WEAPON
    }

    public ActivityType activityType;
    public bool isScene;
    public SceneName sceneName;
    public string activityText;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            HUDMenuEventListner hud = ManagerOperations.instance.HUD;
            // The type and scene fields are written before the text is shown, so the popup opens
            // with this entrance's values already in place.
            hud.acType = activityType;
            hud.isScene = isScene;
            hud.sceneName = sceneName;
            hud.ShowActivityText(activityText, true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ManagerOperations.instance.HUD.ShowActivityText(string.Empty, false);
        }
    }
}
