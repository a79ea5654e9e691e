using UnityEngine;

// Mission vehicle with a destination: once the player is aboard, the map routes from it there.
public class UtilityVehiclePathMaker : MonoBehaviour
{
    public Transform destination;

    public void MakePath()
    {
        Map.MapSignalManager.instance.ShowPath(transform, destination);
    }
}
