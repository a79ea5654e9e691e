/*
 * Shows one gun entry in the weapon shop from the saved weapon list, and defines two weapon
 * records with the same fields, one as a component and one serializable as stored in that list.
 */
using WelviRa;
using InControl;
using CnControls;
using UnityEngine;
using UnityEngine.UI;


public class GunItemStats : UnityEngine.MonoBehaviour
{
    public Image gunImage, selected, locked;
    public Text gunName;
    public int gunId;
    void Start()
    {
        SetStats();
    }
    void SetStats()
    {
        // Only gun 0 keeps its selection highlight at start, matching the shop's default choice.
        if(gunId != 0)
        {
            selected.enabled = false;
        }
        gunName.text = PlayerDataController.Instance.playerData.WeaponsList[gunId].name;
        // The lock icon is shown only while the saved state is LOCKED.
        if(PlayerDataController.Instance.playerData.WeaponsList[gunId].weaponState == PlayerDataController.WEAPON_STATE.LOCKED)
        {
            locked.enabled = true;
        }else
        {
            locked.enabled = false;
        }
    }
}
public class PlayerWeapon : MonoBehaviour
{
    public int id;
    public string name;
    public int price;
    public int capacity;
    public int totalBullets;
    public float damage;
    public float fireRate;
    public float accuracy;
    public float reloadTime;
    public PlayerDataController.WEAPON_STATE weaponState;
}

[System.Serializable]
public class PlayerWeaponSerialized
{
    public int id;
    public string name;
    public int price;
    public int capacity;
    public int totalBullets;
    public float damage;
    public float fireRate;
    public float accuracy;
    public float reloadTime;
    public PlayerDataController.WEAPON_STATE weaponState;


}
