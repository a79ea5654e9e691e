/*
 * Spawns one pooled driver at kickPosition on the first PerformAction and schedules its return to
 * the pool after 50 seconds. It also marks isOwned, so later calls do nothing.
 */
using UnityEngine;

namespace WelviRa
{
    public class KickDriver : MonoBehaviour
    {
        public Transform kickPosition;

        private GameObject driverObj;

        public bool isOwned;

        public void PerformAction()
        {
            if (!isOwned)
            {
                driverObj = ManagerOperations.instance.DriversPool.Instantiate(kickPosition.position, kickPosition.rotation);
                ManagerOperations.instance.DriversPool.DestroyObject(driverObj, 50);
                isOwned = true;
            }
        }
    }
}
