using UnityEngine;

public class BikeManager : MonoBehaviour
{
    public GameObject[] bikePrefabs;

    public GameObject GetRandomCar(Transform onTransform)
    {
        // currentVehicle counts from 1, so 1 picks bikePrefabs[0]; a value outside the array
        // throws.
        return GetCar(UserPrefs.currentVehicle - 1, onTransform);
    }

    /// <summary>
    /// Get a bike based on the input selection
    /// </summary>
    /// <param name="bikeIndex">Index of the bike prefab in the array.</param>
    /// <param name="onTransform">Transform whose position and rotation the bike takes</param>
    /// <returns></returns>
    public GameObject GetCar(int bikeIndex, Transform onTransform)
    {
        GameObject newBike;

        //Instantiate the Car object
        newBike = Instantiate(bikePrefabs[bikeIndex]);

        //Place the bike at the given transform
        newBike.transform.position = onTransform.position;
        // Only position and rotation are copied; scale stays the prefab's and the bike gets no
        // parent.
        newBike.transform.rotation = onTransform.rotation;

        return newBike;
    }
}
