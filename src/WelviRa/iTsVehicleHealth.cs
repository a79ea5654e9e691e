/*
 * On death, replaces the vehicle with a wreck prefab at the same position and rotation that
 * inherits its Rigidbody velocity, runs the base death handling, then deactivates the vehicle.
 */
using UnityEngine;

namespace WelviRa
{

    [RequireComponent(typeof(Rigidbody))]
    public class iTsVehicleHealth : HealthHandler
    {
        public GameObject deadVehiclePrefab;
        protected override void OnDeath()
        {
            if(deadVehiclePrefab)
            {
                GameObject go = Instantiate(deadVehiclePrefab);
                go.transform.position = transform.position;
                go.transform.rotation = transform.rotation;
                go.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity;
            }
            base.OnDeath();
            gameObject.SetActive(false);            
        }
    }
}
