/*
 * Sells medical packages: clicking an entry stores its index and shows its image, price and
 * highlight, and the buy button charges for that item. An item with kits adds them and refreshes
 * both kit counters; otherwise an item with superHealth changes max health. Package holds the
 * name, id, price and image shared by shop items, and MedicalItem adds kit and health amounts.
 */
using UnityEngine;
using WelviRa;
using UnityEngine.UI;

public class HospitalManager : MonoBehaviour 
{
    public MedicalItem[] items;
    public GameObject HospitalPanel;
    int currentSelectedId = 0;
	public Image currentImage;
	public Text currentPrice;
	public Text healthKitsNo;

    public PackageStats[] packages;
    void OnEnable()
    {
		// Each time the panel opens, the kit count is refreshed and the first item is shown and chosen.
		currentSelectedId = 0;
		healthKitsNo.text = PlayerDataController.Instance.playerData.GetPlayerMedicalKits().ToString ();
		currentPrice.text = items [0].price.ToString ();
		currentImage.sprite = items [0].image;
    }
	public void OnBuyPackage()
	{
		MedicalItem item = items[currentSelectedId];
		// Cash equal to the price is enough; less switches to OUTOFCOINS before anything is
		// charged.
		if(PlayerDataController.Instance.playerData.GetPlayerCash() < item.price)
		{
			GameManager.Instance.ChangeState(GameManager.GameState.OUTOFCOINS);
			return;
		}

		PlayerDataController.Instance.playerData.SetPlayerCash(-item.price);
        // noOfItems takes precedence over superHealth; an item with both at zero is charged and
        // nothing else changes.
        if(item.noOfItems > 0)
        {
			PlayerDataController.Instance.playerData.SetPlayerMedicalKits(item.noOfItems);
			healthKitsNo.text = PlayerDataController.Instance.playerData.GetPlayerMedicalKits().ToString ();
			WelviRa.ManagerOperations.instance.HUD.UpdateHealthKitsText ();
        }
        else if(item.superHealth >0)
        {
			PlayerDataController.Instance.playerData.SetPlayerMaxHealth(50, true);
        }
    }
    public Package GetPackage(int id)
    {
        return items[id];
    }
	public void LeaveHospital()
	{
		HospitalPanel.SetActive (false);
		WelviRa.ManagerOperations.instance.HUD.LeaveShop ();
	}
    public void OnClickPackage(int id)
    {
        currentSelectedId = id;
        MedicalItem item = items[currentSelectedId];
		currentImage.sprite = item.image;
		currentPrice.text = item.price.ToString ();

        // Every highlight is cleared before the chosen one is set, so only one stays on.
        for (int i = 0; i < packages.Length; i++)
        {
            packages[i].selected.enabled = false;
        }
        packages[id].selected.enabled = true;
    }
}
[System.Serializable]
public class MedicalItem:Package
{
    public int noOfItems;
    public int superHealth;
}
[System.Serializable]
public class Package
{
    public string name;
    public int id;
    public int price;
    public Sprite image;
}
