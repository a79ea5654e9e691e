/*
 * Shows the guards' shared parent object and hides every guard in the array.
 */
using UnityEngine;

namespace WelviRa
{
    public class MenuCarsArmorListener : MonoBehaviour
    {

        public GameObject[] guards;

        public void UpdateArmorOnDisplay() {
            guards[0].transform.parent.gameObject.SetActive(true);

            for (int j = 0; j < guards.Length; j++) {
                guards[j].SetActive(false);
            }
        }
    }
}
