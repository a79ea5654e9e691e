/*
 * Pooled pickup that applies its value to the player on contact and hands itself back to
 * cashPickupPool, either when collected or through the call made in Start.
 */
using UnityEngine;

public class PickupItem : MonoBehaviour {

	public PickupsManager.Type pickupType;
	[HideInInspector]
	public int value;

	void Start () {

        WelviRa.ManagerOperations.instance.cashPickupPool.DestroyObject( gameObject, 10 );
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("Player"))
		{
			switch (pickupType)
			{
				case PickupsManager.Type.BULLETS:
					{
						// Bullets go to the inspector WeaponsList entry of the current weapon, not
						// to the saved playerData list.
						PlayerDataController.Instance.WeaponsList[PlayerDataController.Instance.currentWeaponID].totalBullets +=value;
					}
					break;
				
				case PickupsManager.Type.CASH:
					{
						PlayerDataController.Instance.playerData.SetPlayerCash(value);
					}
					break;
			
				case PickupsManager.Type.GUN:
					{
						
					}
					break;
			}
            PickupsManager.Instance.PlayGetPickupSound();
            WelviRa.ManagerOperations.instance.cashPickupPool.DestroyObject( gameObject, 0 );
		}
	}
}
