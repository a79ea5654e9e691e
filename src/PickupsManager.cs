/*
 * Spawns pickups from the shared cashPickupPool and stamps each with its type and value, which
 * PickupItem applies on collection; it also plays the pickup sound. All three types take the same
 * path and pool, and GetPickupType always returns CASH.
 */
using UnityEngine;

public class PickupsManager : SingeltonBase<PickupsManager> {

	public AudioClip pickupSound;

	public enum Type
	{
		CASH,
		BULLETS,
		GUN
	}

	public Type GetPickupType()
	{
		return Type.CASH;
	}

	public void InstantiatePickup(Type type, int value, Transform pos)
	{
		GameObject G;
		switch (type)
		{
			case Type.BULLETS:
				{
					G = WelviRa.ManagerOperations.instance.cashPickupPool.Instantiate(pos.position, pos.rotation);
					// The value means cash or bullets added, as PickupItem interprets it per type.
					G.GetComponent <PickupItem>().value = value;
					G.GetComponent <PickupItem>().pickupType = type;
				}
				break;
			
			case Type.CASH:
				{
                    G = WelviRa.ManagerOperations.instance.cashPickupPool.Instantiate(pos.position, pos.rotation);
					G.GetComponent <PickupItem>().value = value;
					G.GetComponent <PickupItem>().pickupType = type;
				}
				break;
			
			case Type.GUN:
				{
                    G = WelviRa.ManagerOperations.instance.cashPickupPool.Instantiate(pos.position, pos.rotation);
					G.GetComponent <PickupItem>().value = value;
					G.GetComponent <PickupItem>().pickupType = type;
				}
				break;
		}
	}

	public void PlayGetPickupSound()
	{
		SoundManager.Instance.PlaySoundClip ( pickupSound );
	}

}
