/*
 * Keeps a toggle in step with the saved run setting; UpdateToggle stores its value and shows the
 * walk image only when running is off.
 */
using UnityEngine;

using UnityEngine.UI;
public class HUD_WalkRunToggle : MonoBehaviour
{
    public Toggle isRunToggle;
    public Image walk;

    void Start()
    {
        isRunToggle.isOn = UserPrefs.isRun;
    }

    public void UpdateToggle()
    {
        UserPrefs.isRun = isRunToggle.isOn;
        if (UserPrefs.isRun)
        {
            walk.enabled = false;
        }
        else
        {
            walk.enabled = true;
        }
    }
}
