/*
 * Keeps a registry of gangsters and a static instance that is set while the manager is enabled and
 * cleared when it is disabled. Callers such as an exploding rocket use it to alert registered
 * gangsters near the player.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelviRa
{
    public class GangsterManager : MonoBehaviour
    {
        public static GangsterManager instance;

        public List<GangsterBehavior> allGangsters = new List<GangsterBehavior>();

        public float alertRadiusPlayerGunShoot = 25.0f;

        public void AlertPlayerGunShot()
        {
            Transform player = ManagerOperations.instance.player.transform;

            for(int i=0;i< allGangsters.Count; i++)
            { 
                // Distance is from the player, not the shot, and strictly less: with radius 25, a
                // gangster 24.9 away is alerted and one at 25 is not.
                if(Vector3.Distance(allGangsters[i].gameObject.transform.position, player.position) < alertRadiusPlayerGunShoot)
                {
                    allGangsters[i].AlertPlayerGunShot();
                }
            }
        }


        public void RegisterGangster(GangsterBehavior newGangster)
        {
            if (!allGangsters.Contains(newGangster))
                allGangsters.Add(newGangster);
        }

        public void UnRegisterGangster(GangsterBehavior oldGangster)
        {
            allGangsters.Remove(oldGangster);
        }



        private void OnEnable()
        {
            instance = this;
        }

        private void OnDisable()
        {
            instance = null;
        }
    }
}
