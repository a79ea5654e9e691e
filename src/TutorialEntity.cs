/*
 * Shows and hides a tutorial hint, chaining to the next hint when hidden. On enable, types tied to
 * a HUD control point the first asset slot at a child of that control; showing registers the hint
 * as the active tutorial, and hiding waits ToggleOffTime before turning assets off and showing
 * NextTutorial.
 */
using UnityEngine;
using System.Collections;
using CnControls;
using UnityEngine.UI;
using WelviRa;

public class TutorialEntity : UnityBase
{
    public TutorialType type;
    public GameObject[] TutorialAssets;
    public TutorialEntity NextTutorial;
    public float ToggleOffTime = 1.0f;

    void OnEnable()
    {
        // TutorialAssets needs at least one slot here, since its first element is overwritten for
        // these types.
        if (type == TutorialType.SWIPE)
        {
            TutorialAssets[0] = FindObjectOfType<CnControls.Touchpad>().transform.GetChild(0).gameObject;
        }
        if (type == TutorialType.JOYSTICK)
        {
            TutorialAssets[0] = FindObjectOfType<CnControls.SimpleJoystick>().transform.GetChild(2).gameObject;
        }
        if (type == TutorialType.DRAWWEAPON)
        {
            TutorialAssets[0] = FindObjectOfType<HUDMenuEventListner>().WeaponSwitchBtn.transform.GetChild(1).gameObject;
        }
        if (type == TutorialType.MELEE_FIGHT | type == TutorialType.SHOOTING)
        {
            TutorialAssets[0] = FindObjectOfType<HUDMenuEventListner>().punchBtn.transform.GetChild(0).gameObject;
        }
        if (type == TutorialType.DRIVE)
        {
            TutorialAssets[0] = FindObjectOfType<HUDMenuEventListner>().getInCar.transform.GetChild(0).gameObject;
        }
    }
    public void Toggle_Tutorial(bool show)
    {
        if (show)
        {
            // Falls back to a scene search when the static instance is not yet set.
            if (ManagerOperations.instance)
            {
                ManagerOperations.instance.ActiveTutorial = this;    
            }
            else
            {
                FindObjectOfType<ManagerOperations>().ActiveTutorial = this;
            }
        }
        StartCoroutine(TutorialState(show));   
    }

    IEnumerator TutorialState(bool show)
    {
        // Showing switches assets on without delay, while hiding waits ToggleOffTime, so with 1.0
        // the next hint appears a second later.
        float time = show ? 0.0f : ToggleOffTime;
        yield return new WaitForSeconds(time);
        foreach (GameObject G in TutorialAssets)
            G.SetActive(show);
        if (!show && NextTutorial != null)
            NextTutorial.Toggle_Tutorial(true);
    }
}
