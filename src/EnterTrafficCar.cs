/*
 * On entry this car is recorded in VehiclesGlobalScript and the HUD's enter button is enabled; on
 * exit both are cleared; GetInCarHandling seats the player in the parent CarController.
 */
using UnityEngine;
using WelviRa;

// Door trigger of a traffic car: a player on foot who walks in takes the car.
public class EnterTrafficCar : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && ManagerOperations.instance.player.personMode == PersonMode.FreeWalk)
        {
            VehiclesGlobalScript.inTriggerPlayer_VehicleScript = this;
            ManagerOperations.instance.HUD.EnableEnterTrafficCarButton(this);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Exit checks only the tag, not the person mode, so the static reference is cleared even
        // when entry had not set it.
        if (other.CompareTag("Player"))
        {
            VehiclesGlobalScript.inTriggerPlayer_VehicleScript = null;
            ManagerOperations.instance.HUD.EnableEnterTrafficCarButton(this, false);
        }
    }

    public void GetInCarHandling()
    {
        PersonController player = ManagerOperations.instance.player;
        ManagerOperations.instance.currentPlayerTrafficCar = this;
        // The player is aimed at the CarController above this trigger, then SitButtonPressed seats
        // him, the same pair CarForSale uses after a purchase.
        player.EnteringDoorTrigger(GetComponentInParent<CarController>());
        player.SitButtonPressed();
    }
}
