/*
 * Fills one shop entry's name, price and image from the package it points to, looked up by id in
 * the hospital or barber shop according to packageType.
 */
using UnityEngine;
using WelviRa;
using UnityEngine.UI;

public class PackageStats : MonoBehaviour 
{
	public enum type
	{
		MED,HAIRSTYLE,BEARDSTYLE,
	}
	public int id;
	public Text price;
	public Image image;
	public Text packageName;
	public Image selected;
	public type packageType;
    public Image tick;
    void Start()
    {
        selected.enabled = false;
        SetStats();  
    }
    void SetStats()
    {

		Package P = null;
		if (packageType == type.MED) {
			P = ManagerOperations.instance.hospitalManager.GetPackage (id);
		} else if (packageType == type.HAIRSTYLE) 
		{
			P = ManagerOperations.instance.barberShopManager.GetHairStyle (id);
		} else if (packageType == type.BEARDSTYLE) 
		{
			P = ManagerOperations.instance.barberShopManager.GetBeardStyle (id);
		}
		// packageName is optional and left alone when unset; a price of 200 shows as "200$".
		if (packageName) {
			packageName.text = P.name;
		}
		price.text = P.price + "$";
		image.sprite = P.image;
    }
}
