using UnityEngine;
using WelviRa;

// Roadside car for sale: a player on foot gets the buy popup; once paid, the player gets in, and its door, shut until
// then, opens to him.
public class CarForSale : MonoBehaviour
{
    public VehicleStats carStats;
    public GameObject driverDoor;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && ManagerOperations.instance.player.personMode == PersonMode.FreeWalk)
        {
            ManagerOperations.instance.HUD.ShowVehicleBuyPopup(this);
        }
    }

    public void VehiclePurchaseSuccessful()
    {
        Destroy(FindObjectOfType<BuyVehicle>().gameObject);
        PersonController player = ManagerOperations.instance.player;
        player.EnteringDoorTrigger(GetComponentInParent<CarController>());
        player.SitButtonPressed();
        if (driverDoor) driverDoor.SetActive(true);
        Destroy(this);
    }
}
