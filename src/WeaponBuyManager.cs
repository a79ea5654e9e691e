/*
 * Drives the weapon shop: the selected gun id picks its name, image, stat sliders and which of the
 * buy, equip or equipped buttons is shown. Opening the shop selects gun 0; clicking an entry moves
 * the highlight and refreshes. Buying checks cash, charges, marks the gun EQUIPED, adds it to the
 * player's equipped weapons and saves, while equipping changes only an UNLOCKED gun. Index order
 * must match across gunImages, gunsStats and the weapon lists.
 */
using UnityEngine;
using UnityEngine.UI;
using WelviRa;

public class WeaponBuyManager : MonoBehaviour 
{
    public Image buyBtn, equipBtn, equippedBtn;
    public Slider damageStats,fireRateStats,reloadTimeStats;
	public Image gunImage;
	public Text gunPrice,gunName;
	public int currentSelectedGunId=0;

	public GunItemStats[] gunsStats;
	public Sprite[] gunImages;

	void OnEnable()
	{
		currentSelectedGunId = 0;
		for(int i = 0; i < gunsStats.Length; i++)
		{
			gunsStats [i].selected.enabled = gunsStats [i].gunId == currentSelectedGunId;
		}
		RefreshStats (currentSelectedGunId);
		
	}
	public void OnClickGun(GunItemStats gun)
	{
		currentSelectedGunId = gun.gunId;

		for(int i = 0; i < gunsStats.Length; i++)
		{
			gunsStats [i].selected.enabled = false;
		}
		gun.selected.enabled = true;
		RefreshStats (currentSelectedGunId);
	}

	public void RefreshStats(int id)
	{
		// Name and price come from the controller's own WeaponsList, while stats and state come
		// from the player data's list, so both must use the same ids.
		gunName.text = PlayerDataController.Instance.WeaponsList[id].name;
		gunImage.sprite = gunImages [id];
	    // Each slider shows one minus the scaled stat: damage 25 gives 1 - 25 / 50 = 0.5, and a
	    // fireRate of 0.2 gives 0.8.
	    damageStats.value = 1-PlayerDataController.Instance.playerData.WeaponsList[id].damage / 50;
        fireRateStats.value = 1-PlayerDataController.Instance.playerData.WeaponsList[id].fireRate / 1;
        reloadTimeStats.value = 1-PlayerDataController.Instance.playerData.WeaponsList[id].reloadTime / 1;

		if (PlayerDataController.Instance.playerData.WeaponsList [id].weaponState == PlayerDataController.WEAPON_STATE.EQUIPED) 
		{
			buyBtn.gameObject.SetActive (false);
			equipBtn.gameObject.SetActive (false);
			equippedBtn.gameObject.SetActive (true);
		} 
		else if(PlayerDataController.Instance.playerData.WeaponsList[id].weaponState == PlayerDataController.WEAPON_STATE.LOCKED)
		{
			gunPrice.text = PlayerDataController.Instance.WeaponsList[id].price.ToString();
			buyBtn.gameObject.SetActive (true);
			equipBtn.gameObject.SetActive (false);
			equippedBtn.gameObject.SetActive (false);
		}
		else
		{
			buyBtn.gameObject.SetActive (false);
			equipBtn.gameObject.SetActive (true);
			equippedBtn.gameObject.SetActive (false);
		}




	}
	public void OnEquipWeapon()
	{
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);

		PlayerData pD = PlayerDataController.Instance.playerData;

		PlayerWeaponSerialized gun = PlayerDataController.Instance.		playerData.WeaponsList[currentSelectedGunId];
		// Only an UNLOCKED gun changes here; locked or already equipped guns keep their state,
		// though the list is still saved.
		if(gun.weaponState==PlayerDataController.WEAPON_STATE.UNLOCKED)
		{
			gun.weaponState = PlayerDataController.WEAPON_STATE.EQUIPED;
			GAManager.Instance.LogDesignEvent ("WeaponSelectionMenu:" + gun.name + ":Equipped");
		}
		RefreshStats (currentSelectedGunId);
		PlayerDataController.Instance.Save ();
	}
	public void OnBuyWeapon()
	{
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
		PlayerWeaponSerialized gun = PlayerDataController.Instance.		playerData.WeaponsList[currentSelectedGunId];

		int price = gun.price;
		// Cash equal to the price is enough; a bought gun skips UNLOCKED and goes straight to
		// EQUIPED.
		if(price <= PlayerDataController.Instance.playerData.GetPlayerCash())
		{
			PlayerDataController.Instance.playerData.SetPlayerCash(-price);
			PlayerDataController.Instance.playerData.WeaponsList[currentSelectedGunId].weaponState = PlayerDataController.WEAPON_STATE.EQUIPED;
			gunsStats [currentSelectedGunId].locked.enabled = false;
			RefreshStats (currentSelectedGunId);


			GAManager.Instance.LogDesignEvent ("WeaponSelectionMenu:" + gun.name + ":Buy");


            // The new gun takes the next free slot. allWeapons shares ids with WeaponsList.
           WelviRa.ManagerOperations.instance.player.GetComponent<WelviRa.WeaponsHandler>().equippedWeapons[PlayerDataController.Instance.playerData.totalEquippedWeapons++] = WelviRa.ManagerOperations.instance.player.GetComponent<WelviRa.WeaponsHandler>().allWeapons[currentSelectedGunId];

			// The post-increment writes into the current slot count and then raises it, so with
			// two equipped weapons the new gun fills slot 2 and the count becomes 3 before saving.
			PlayerDataController.Instance.Save ();

		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.OUTOFCOINS);
		}
		}

	public void LeaveWeaponsShop()
	{

		gameObject.SetActive (false);
		ManagerOperations.instance.HUD.LeaveShop ();
	}

}
