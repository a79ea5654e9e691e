/*
 * Plays an intro cutscene when enabled. It freezes the player's body and control, hides the HUD
 * and main camera, and shows a top hint for eight seconds, then fades and restores control and
 * cameras. Once the player enters drive mode and three more seconds pass, both follower cars start
 * targeting the player.
 */
using UnityEngine;
using System.Collections;

using WelviRa;

public class IntroDaku : MonoBehaviour
{
    public VehicleFollowInput car1;
    public VehicleFollowInput car2;

    void OnEnable()
    {
        StartCoroutine(RoutinePlayCutscene());
    }

    IEnumerator RoutinePlayCutscene()
    {
        var mainCamera = Camera.main;

        WelviRa.ManagerOperations.instance.player.transform.root.GetComponent<Rigidbody>().isKinematic = true;

        Constants.userCanControl = false;
        WelviRa.ManagerOperations.instance.HUD.gameObject.SetActive(false);
        mainCamera.enabled = false;

        GTTInfoManager.instance.ActivateInfo(InfoState.Top, "Get to the Bank, before these robbers catch you.");

        yield return new WaitForSeconds(8);

        FadeInFadeOut.instance.FadeOutFadeIn();
        // This wait ends while the screen is black, since FadeIn starts at 1.5 seconds, which
        // hides the camera swap.
        yield return new WaitForSeconds(1);

        mainCamera.enabled = true;
        WelviRa.ManagerOperations.instance.HUD.gameObject.SetActive(true);

        Constants.userCanControl = true;
        WelviRa.ManagerOperations.instance.player.transform.root.GetComponent<Rigidbody>().isKinematic = false;

        GetComponentInChildren<Camera>().gameObject.SetActive(false);

        while (WelviRa.ManagerOperations.instance.player.personMode != WelviRa.PersonMode.Drive)
            yield return null;

        yield return new WaitForSeconds(3);

        car1.targetTransform = WelviRa.ManagerOperations.instance.player.transform;
        car2.targetTransform = car1.targetTransform;
    }
}
