/*
 * Runs a barber shop for hair and beard styles, where one index is shared by each style's package,
 * preview object and menu entry. setStats loads the saved styles, shows them on the preview and
 * marks them owned in the menu. Clicking an entry previews it and records whether hair or beard
 * was picked last, and DoIt routes the buy button to the matching purchase. A purchase checks
 * cash, charges, saves the style, refreshes the menu and restyles the player.
 */
using UnityEngine;
using WelviRa;
using UnityEngine.UI;
using CnControls;

public class BarberShopManager : MonoBehaviour
{
	public Package[] hairStyles;
   
    public Package[] beardStyles;
	 
	public GameObject barberShopPanel;

	public GameObject[] hairStylesGO;

	public GameObject[] beardStylesGO;

	private int currentHS=0;

	private int currentBS=0;

    public PackageStats[] hairstyleStats;
    public PackageStats[] beardstyleStats;
	/// <summary>
	/// 0 after a hair click and 1 after a beard click; DoIt reads it to pick which purchase to run.
	/// </summary>
	private int currentStyle;

	public AudioClip clickSound;

	// Use this for initialization
	void Start ()
	{

	}

	public void setStats()
	{
		currentHS = PlayerDataController.Instance.playerData.GetPlayerHairStyle ();
		currentBS = PlayerDataController.Instance.playerData.GetPlayerBeardStyle ();

		// Preview objects and menu ticks are both driven from the saved ids, so calling this
		// discards any preview that was not bought.
		SetCharacterStyle (hairStylesGO, currentHS);
		SetCharacterStyle (beardStylesGO, currentBS);

        RefreshMenuStats(hairstyleStats, currentHS);
        RefreshMenuStats(beardstyleStats, currentBS);
	}
    /// <summary>
    /// Marks c_id as owned: its price is hidden and its tick shown, while every other entry gets
    /// its price, an enabled button and no tick. With four entries and c_id 2, entries 0, 1 and 3
    /// show prices.
    /// </summary>
    public void RefreshMenuStats(PackageStats[] styles,int c_id)
    {
        styles[c_id].price.gameObject.SetActive(false);
        styles[c_id].tick.enabled = true;
        for (int i = 0; i < styles.Length; i++)
        {
            if(i!=c_id)
            {
                styles[i].price.gameObject.SetActive(true);
                styles[i].image.GetComponent<Button>().enabled = true;
                styles[i].tick.enabled = false;
            }
        }
    }
    public void OnGetHairstyle()
	{
		
      // Only a previewed style that differs from the saved one can be bought; choosing the current
      // style again does nothing.
      if(currentHS != PlayerDataController.Instance.playerData.GetPlayerHairStyle())
        {
            Package hs = hairStyles[currentHS];
            // Cash equal to the price is enough; anything less switches the game to OUTOFCOINS and
            // leaves all data unchanged.
            if(PlayerDataController.Instance.playerData.GetPlayerCash() < hs.price)
            {
				GameManager.Instance.ChangeState(GameManager.GameState.OUTOFCOINS);
				//Out Of Coins Here
				return;
			}

			PlayerDataController.Instance.playerData.SetPlayerCash (-hs.price);
            PlayerDataController.Instance.playerData.SetPlayerHairStyle(currentHS);
            RefreshMenuStats(hairstyleStats, currentHS);
			WelviRa.ManagerOperations.instance.player.setCharacterStyle ();
        }	
	}

    public void OnGetBeardstyle()
    {
        if (currentBS != PlayerDataController.Instance.playerData.GetPlayerBeardStyle())
        {
            Package bs = beardStyles[currentBS];
            if (PlayerDataController.Instance.playerData.GetPlayerCash() < bs.price)
            {
                GameManager.Instance.ChangeState(GameManager.GameState.OUTOFCOINS);
				//Out Of Coins Here
                return;
            }
            else
            {
                PlayerDataController.Instance.playerData.SetPlayerCash(-bs.price);
                PlayerDataController.Instance.playerData.SetPlayerBeardStyle(currentBS);
                RefreshMenuStats(beardstyleStats, currentBS);
				WelviRa.ManagerOperations.instance.player.setCharacterStyle ();
            }
        }	
    }
	public void DoIt()
	{
		if (currentStyle == 0) 
		{
			OnGetHairstyle ();	
		} 
		else 
		{
			OnGetBeardstyle ();
		}
	}

	public void LeaveBarberShop()
	{
		Time.timeScale = 1f;
		barberShopPanel.SetActive (false);
		ManagerOperations.instance.HUD.LeaveShop ();
	}
    public Package GetHairStyle(int id)
    {
        return hairStyles[id];
    }
    public Package GetBeardStyle(int id)
    {
        return beardStyles[id];
    }
		/// <summary>
		/// Activates only the object at c_id and deactivates the rest; an index outside the array
		/// leaves every object inactive.
		/// </summary>
		private void SetCharacterStyle(GameObject[] styles,int c_id)
		{
			for(int i = 0; i < styles.Length; i++)
			{
				if(c_id == i)
				{
					styles[c_id].SetActive(true);
				}else{
					styles[i].SetActive(false);
				}
			}
		}
		public void OnClickHairStyle(int id)
        {
			currentStyle = 0;
			currentHS = id;
			for(int i = 0; i < hairstyleStats.Length; i++)
            {
				hairstyleStats[i].selected.enabled = false;
            }
            hairstyleStats[id].selected.enabled = true;
			SetCharacterStyle(hairStylesGO,currentHS);
			SoundManager.Instance.PlaySoundClip (clickSound);
        }
		public void OnClickBeardStyle(int id)
        {
			currentStyle = 1;
			currentBS = id;
			for(int i = 0; i < beardstyleStats.Length; i++)
            {
				beardstyleStats[i].selected.enabled = false;
            }
            beardstyleStats[id].selected.enabled = true;

			SetCharacterStyle(beardStylesGO,currentBS);
			SoundManager.Instance.PlaySoundClip (clickSound);
    }

    }
