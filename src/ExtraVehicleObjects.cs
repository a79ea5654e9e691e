using UnityEngine;

// Props on a parked car that go away once the player takes it.
public class ExtraVehicleObjects : MonoBehaviour
{
    public GameObject[] extraObjects;

    public void HideExtraObjects()
    {
        foreach (GameObject extra in extraObjects)
        {
            extra.SetActive(false);
        }
    }
}
